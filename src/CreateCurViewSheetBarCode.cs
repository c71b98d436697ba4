/*
 * Revit external command that calls RevitHelper.CreateBarCode with the flag false. It returns
 * Succeeded when the helper reports true and Failed otherwise.
 */
using System.Windows;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;


namespace Revit.Archive
{
    /// <summary>
    /// 创建当前图纸的条形码
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CreateCurViewSheetBarCode : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIApplication uiapp = revit.Application;
            // CreateAllViewSheetBarCode is identical except that it passes true. The message and
            // elements arguments stay untouched.
            if (RevitHelper.CreateBarCode(uiapp,false))
            {
                return Result.Succeeded;
            }
            else
            {
                return Result.Failed;
            }
        }
    }

    
}
