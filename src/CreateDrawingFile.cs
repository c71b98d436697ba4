/*
 * Revit external command that, when a document is open, shows a Form_AddTQ dialog. If the user
 * confirms with OK, it hands the document and the form's FullFileName to RevitHelper.InsertTQ.
 */
using System.Windows;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;
using System.Windows.Forms;

namespace Revit.Archive
{
    /// <summary>
    /// 创建图号对应表
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CreateDrawingFile : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIApplication uiapp = revit.Application;
            // Either null check ends the command as Failed before the form is built, so InsertTQ
            // is only reached with a document.
            if (uiapp.ActiveUIDocument == null) return Result.Failed;
            if (uiapp.ActiveUIDocument.Document == null) return Result.Failed;
            UIDocument uidoc = uiapp.ActiveUIDocument;
            Document doc = uidoc.Document;
            Form_AddTQ form = new Form_AddTQ();
            form.initView(false);
            // Any result other than OK skips the insert, yet the command returns Succeeded in both
            // cases.
            if (form.ShowDialog() == DialogResult.OK)
            {
                RevitHelper.InsertTQ(doc, form.FullFileName);
            }
            // A form shown with ShowDialog is hidden, not disposed, when it closes. So it is
            // disposed here, after FullFileName has been read.
            form.Dispose();
            return Result.Succeeded;
        }
    }
}
