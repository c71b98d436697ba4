using System.Windows;


using Autodesk.Revit;
using Autodesk.Revit.Attributes;
using Autodesk.Revit.UI;
using Autodesk.Revit.DB;


namespace Revit.Archive
{
    /// <summary>
    /// 修改图框
    /// </summary>
    [Transaction(TransactionMode.Manual)]
    [Regeneration(RegenerationOption.Manual)]
    [Journaling(JournalingMode.NoCommandData)]
    public class ModifyTitleBlock : IExternalCommand
    {
        /// <summary>
        /// The result mirrors the bool from RevitHelper.ModifyTitleBlock, so this command never
        /// reports Cancelled.
        /// </summary>
        public Result Execute(ExternalCommandData revit, ref string message, ElementSet elements)
        {
            UIApplication uiapp = revit.Application;
            if (RevitHelper.ModifyTitleBlock(uiapp))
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
