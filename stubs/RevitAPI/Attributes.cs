// Stands in for Revit's add-in attributes (Autodesk.Revit.Attributes: Transaction, Regeneration, Journaling and their
// enums) and Revit's ArgumentException (Autodesk.Revit.Exceptions).
namespace Autodesk.Revit.Attributes
{
    using System;

    public enum TransactionMode
    {
        Automatic,
        Manual,
        ReadOnly,
    }

    public enum RegenerationOption
    {
        Automatic,
        Manual,
    }

    public enum JournalingMode
    {
        UsingCommandData,
        NoCommandData,
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class TransactionAttribute : Attribute
    {
        public TransactionAttribute(TransactionMode mode)
        {
            this.Mode = mode;
        }

        public TransactionMode Mode { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class RegenerationAttribute : Attribute
    {
        public RegenerationAttribute(RegenerationOption option)
        {
            this.Option = option;
        }

        public RegenerationOption Option { get; private set; }
    }

    [AttributeUsage(AttributeTargets.Class, AllowMultiple = false, Inherited = false)]
    public class JournalingAttribute : Attribute
    {
        public JournalingAttribute(JournalingMode mode)
        {
            this.Mode = mode;
        }

        public JournalingMode Mode { get; private set; }
    }
}

namespace Autodesk.Revit.Exceptions
{
    /// <summary>
    /// An argument Revit refuses (a ribbon tab that exists, a null element, ...).
    /// </summary>
    public class ArgumentException : System.ArgumentException
    {
        /// <summary>
        /// This stub derives from System.ArgumentException, so catching System.ArgumentException
        /// also catches it. Revit's own Autodesk.Revit.Exceptions.ArgumentException does not derive
        /// from that class.
        /// </summary>
        public ArgumentException(string message)
            : base(message)
        {
        }
    }
}
