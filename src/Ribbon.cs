/*
 * Revit external application that, at startup, adds one ribbon tab with three panels and six push
 * buttons. Each button names a command class by its full type name inside this same assembly.
 * OnStartup hands the work to CreateRibbonSamplePanel and turns any exception into a message box
 * and a Failed result. Items created before the exception are not removed by this code, and none
 * after it are added. Icons come from an Image folder beside the assembly file, and OnShutdown
 * does nothing.
 */
namespace Revit.Archive
{
    using Autodesk.Revit.Attributes;
    using Autodesk.Revit.UI;
    using System;
    using System.IO;
    using System.Reflection;
    using System.Windows.Forms;

    [Transaction(TransactionMode.Automatic), Regeneration(RegenerationOption.Automatic), Journaling(JournalingMode.UsingCommandData)]
    public class Ribbon : IExternalApplication
    {
        /// <summary>
        /// Full path of this assembly file. Every PushButtonData uses it as the assembly to load
        /// its command from, and its directory is the base for the icon paths.
        /// </summary>
        private static string AddInPath = typeof(Ribbon).Assembly.Location;

        public Result OnStartup(UIControlledApplication application)
        {
            try
            {
                this.CreateRibbonSamplePanel(application);
                return Result.Succeeded;
            }
            catch (Exception exception)
            {
                // Shows the full exception text, stack trace included, under a fixed caption.
                MessageBox.Show(exception.ToString(), "Ribbon Sample");
                return Result.Failed;
            }
        }

        public Result OnShutdown(UIControlledApplication application)
        {
            return Result.Succeeded;
        }

        private void CreateRibbonSamplePanel(UIControlledApplication application)
        {
            string tabName = "三维图纸归档";
            // The panels below are created under this tab, so the tab has to exist before those
            // calls.
            application.CreateRibbonTab(tabName);
            string panel0Name = "示例院标题栏";
            string panel1Name = "归档图纸";
            string panel2Name = "管理功能";
            RibbonPanel panel0 = application.CreateRibbonPanel(tabName, panel0Name);
            RibbonPanel panel1 = application.CreateRibbonPanel(tabName, panel1Name);
            RibbonPanel panel2 = application.CreateRibbonPanel(tabName, panel2Name);

            // Arguments are an internal button name, the visible caption, the assembly path and
            // the full name of the command class Revit runs when the button is clicked.
            PushButtonData buttonData1 = new PushButtonData("StrCreateTitleBlock", "添加图签", AddInPath, "Revit.Archive.CreateTitleBlock");
            PushButton pushButton1 = panel0.AddItem(buttonData1) as PushButton;
            // Icon paths are resolved against the assembly's folder; for an assembly in folder D,
            // the first icon is D\Image\Menu_Add.png.
            string lageIcopath = Path.GetDirectoryName(AddInPath);
            pushButton1.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(lageIcopath,"Image\\Menu_Add.png")));

            PushButtonData buttonData2 = new PushButtonData("StrModifyTitleBlock", "修改图签类型", AddInPath, "Revit.Archive.ModifyTitleBlock");
            PushButton pushButton2 = panel0.AddItem(buttonData2) as PushButton;
            pushButton2.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(lageIcopath, "Image\\Menu_Edit.png")));

            // Both modify buttons share the Menu_Edit.png icon and differ only in the command
            // class they start.
            PushButtonData buttonData3 = new PushButtonData("StrModifyTitleBlockInfo", "修改图签信息", AddInPath, "Revit.Archive.ModifyTitleBlockInfo");
            PushButton pushButton3 = panel0.AddItem(buttonData3) as PushButton;
            pushButton3.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(lageIcopath, "Image\\Menu_Edit.png")));


            PushButtonData buttonData4 = new PushButtonData("StrCreateCurViewSheetArchiveFile", "仅当前视图", AddInPath, "Revit.Archive.CreateCurViewSheetArchiveFile");
            // The two archiving buttons sit on the second panel and share Menu_Package.png; only
            // their command classes differ.
            PushButton pushButton4 = panel1.AddItem(buttonData4) as PushButton;
            pushButton4.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(lageIcopath, "Image\\Menu_Package.png")));

            PushButtonData buttonData5 = new PushButtonData("StrCreateAllViewSheetArchiveFile", "所有视图", AddInPath, "Revit.Archive.CreateAllViewSheetArchiveFile");
            PushButton pushButton5 = panel1.AddItem(buttonData5) as PushButton;
            pushButton5.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(lageIcopath, "Image\\Menu_Package.png")));

            PushButtonData buttonData6 = new PushButtonData("StrTitleBlockManage", "图签管理", AddInPath, "Revit.Archive.TitleBlockManage");
            // Only button on the third panel, with its own TitleBlock.png icon.
            PushButton pushButton6 = panel2.AddItem(buttonData6) as PushButton;
            pushButton6.LargeImage = new System.Windows.Media.Imaging.BitmapImage(new Uri(Path.Combine(lageIcopath, "Image\\TitleBlock.png")));
        }
    }
}
