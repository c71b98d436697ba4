namespace Revit.Archive
{
    using System.Runtime.CompilerServices;

    /// <summary>
    /// Takes a plain object argument, so handlers must cast it to the expected type.
    /// </summary>
    public delegate void TransferCompletedEventHandler(object obj);

    public delegate void TransferFileItemProgressEventHandler(object obj);

    /// <summary>
    /// Advances a progress bar by value (ProgressBar.Increment), invoked on the UI thread.
    /// </summary>
    public delegate void IncrementProgress(int value);

    /// <summary>
    /// Sets a label's text from a worker thread through Control.Invoke.
    /// </summary>
    public delegate void SafeCallBackSetLabelText(string text);

    /// <summary>
    /// Sets a dialog's DialogResult from a worker thread through Control.Invoke.
    /// </summary>
    public delegate void SafeCallBackSetDialogResult(System.Windows.Forms.DialogResult result);
}
