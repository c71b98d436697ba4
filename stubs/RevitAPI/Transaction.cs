// Stands in for Revit's transactions (Autodesk.Revit.DB.Transaction, TransactionStatus): Start takes a snapshot of
// the document, RollBack restores it, Commit keeps the changes. Changes outside a transaction are allowed.
namespace Autodesk.Revit.DB
{
    using System;
    using System.Xml.Linq;

    public enum TransactionStatus
    {
        Uninitialized,
        Started,
        RolledBack,
        Committed,
    }

    public class Transaction : IDisposable
    {
        private readonly Document document;
        private XElement snapshot;
        private TransactionStatus status = TransactionStatus.Uninitialized;

        public Transaction(Document document, string name)
        {
            if (null == document)
                throw new Autodesk.Revit.Exceptions.ArgumentException("document is null");
            this.document = document;
            this.Name = name;
        }

        public string Name { get; private set; }

        public TransactionStatus GetStatus()
        {
            return this.status;
        }

        public bool HasStarted()
        {
            return TransactionStatus.Started == this.status;
        }

        /// <summary>
        /// Starts the transaction; a finished one may be started again.
        /// </summary>
        public TransactionStatus Start()
        {
            if (TransactionStatus.Started == this.status)
                throw new InvalidOperationException("the transaction " + this.Name + " has started already");
            this.snapshot = DocumentFile.Write(this.document);
            this.status = TransactionStatus.Started;
            return this.status;
        }

        public TransactionStatus Commit()
        {
            if (TransactionStatus.Started != this.status)
                throw new InvalidOperationException("the transaction " + this.Name + " has not been started");
            this.snapshot = null;
            this.status = TransactionStatus.Committed;
            return this.status;
        }

        /// <summary>
        /// Undoes every change made to the document since Start.
        /// </summary>
        public TransactionStatus RollBack()
        {
            if (TransactionStatus.Started != this.status)
                throw new InvalidOperationException("the transaction " + this.Name + " has not been started");
            DocumentFile.Read(this.document, this.snapshot);
            this.snapshot = null;
            this.status = TransactionStatus.RolledBack;
            return this.status;
        }

        /// <summary>
        /// A transaction still running is rolled back.
        /// </summary>
        public void Dispose()
        {
            if (TransactionStatus.Started == this.status)
                this.RollBack();
        }
    }
}
