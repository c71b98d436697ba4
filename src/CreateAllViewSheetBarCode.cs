/*
 * Revit external command that passes the running UIApplication to RevitHelper.CreateBarCode with
 * the flag true. It maps a true result to Succeeded and false to Failed.
 */
using System.Windows;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace Revit.Archive
{
    /// <summary>
    /// 创建所有图纸条形码
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CreateAllViewSheetBarCode : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIApplication uiapp = revit.Application;
            // CreateCurViewSheetBarCode makes the same call with false. This command never writes
            // the message or elements arguments.
            if (RevitHelper.CreateBarCode(uiapp,true))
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
