/*
 * Revit external command that calls RevitHelper.ArchivePrint with the flag false and no login
 * check. It maps a true result to Succeeded and false to Failed.
 */
using System.Windows;

using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;

namespace Revit.Archive
{
    /// <summary>
    /// 打包当前活图纸
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class CreateCurViewSheetArchiveFile : IExternalCommand
    {
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIApplication uiapp = revit.Application;
            // This is the same call CreateArchiveFile makes after its login check, and
            // CreateAllViewSheetArchiveFile passes true instead.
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
