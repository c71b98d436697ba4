/*
 * Revit external command that shows the Form_TitleBlockManage dialog modally, disposes it once
 * closed and returns Succeeded. The dialog's result is ignored, and the command data, message and
 * elements are never used.
 */
using System.Windows;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace Revit.Archive
{
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class TitleBlockManage : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            Form_TitleBlockManage form = new Form_TitleBlockManage();
            form.ShowDialog();
            // Dispose is needed because closing a ShowDialog form only hides it.
            form.Dispose();
            return Result.Succeeded;
        }
    }
}
