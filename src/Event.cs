namespace Revit.Archive
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Takes a plain object argument, so handlers must cast it to the expected type.
    /// </summary>
    public delegate void TransferCompletedEventHandler(object obj);

    public delegate void TransferFileItemProgressEventHandler(object obj);
}
