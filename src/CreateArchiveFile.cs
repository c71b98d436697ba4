/*
 * Revit external command that first requires BaseHelper.CheckForLogin to pass. It then calls
 * RevitHelper.ArchivePrint with false and reports Succeeded or Failed from the boolean it returns.
 */
using System.Windows;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace Revit.Archive
{
    /// <summary>
    /// 打包当前视图下的所有活图纸
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CreateArchiveFile : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            // The login check runs before the application is read, so a failed check ends the
            // command as Cancelled rather than Failed. CreateCurViewSheetArchiveFile makes the
            // same ArchivePrint call without this check.
            if (!BaseHelper.CheckForLogin()) return Result.Cancelled;
            UIApplication uiapp = revit.Application;
            if (RevitHelper.ArchivePrint(uiapp,false))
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
