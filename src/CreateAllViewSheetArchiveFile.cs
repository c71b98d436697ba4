/*
 * Revit external command that passes the running UIApplication to RevitHelper.ArchivePrint with
 * the flag true. It turns the boolean result into Succeeded or Failed.
 */
using System.Windows;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace Revit.Archive
{
    /// <summary>
    /// 打包当前项目的所有图纸
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CreateAllViewSheetArchiveFile : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIApplication uiapp = revit.Application;
            // The true flag is the only difference from the two archive commands that pass false.
            // The message and elements arguments are never written.
            if (RevitHelper.ArchivePrint(uiapp,true))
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
