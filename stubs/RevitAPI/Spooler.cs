// Stands in for the Windows print spooler's custom paper call that the add-in's Printer32/Printer64 helpers wrap
// (AddForm on the printer): here the paper joins the stand-in printer's list that PrintManager.PaperSizes shows, for
// this process only.
namespace System.Drawing.Printing
{
    /// <summary>
    /// The 32-bit form of the custom paper call.
    /// </summary>
    public static class Printer32
    {
        /// <summary>
        /// Adds (or replaces) the paper for the printer; the sides are in millimetres.
        /// </summary>
        public static void AddCustomPaperSize(string printerName, string paperName, float length, float width)
        {
            Autodesk.Revit.DB.StandInPrinters.Add(printerName, paperName, length, width);
        }
    }

    /// <summary>
    /// The 64-bit form of the custom paper call.
    /// </summary>
    public static class Printer64
    {
        /// <summary>
        /// Adds (or replaces) the paper for the printer; the sides are in millimetres.
        /// </summary>
        public static void AddCustomPaperSize(string printerName, string paperName, float length, float width)
        {
            Autodesk.Revit.DB.StandInPrinters.Add(printerName, paperName, length, width);
        }
    }
}
