/*
 * Runs the add-in two ways. In the first test a separate host process loads the manifest and
 * prints the ribbon it builds. In the second, Ribbon.OnStartup is called directly, twice, on one
 * UIControlledApplication. The first test checks the printed text; the second checks that a
 * repeated start fails and reports it through a message.
 */
using System.Diagnostics;
using System.IO;
using Autodesk.Revit.UI;
using Xunit;

namespace Revit.Archive.Tests
{
    /// <summary>The ribbon, as the host stand-in builds it from the manifest.</summary>
    public class RibbonTests
    {
        [Fact]
        public void HostBuildsTheTabPanelsAndButtonsFromTheManifest()
        {
            string host = Path.GetFullPath(Path.Combine(Revit.AddinFolder, "../../../../../stubs/RevitHost/bin/Debug/net48/RevitHost.exe"));
            // The sample is copied to a random temp name so the host works on its own copy and the
            // shared sample file stays unchanged between runs.
            string doc = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".rvt.xml");
            File.Copy(Path.Combine(Revit.AddinFolder, "sample.rvt.xml"), doc);
            ProcessStartInfo start = new ProcessStartInfo("mono", "\"" + host + "\" \"" + Path.Combine(Revit.AddinFolder, "RevitArchive.addin") + "\" \"" + doc + "\"");
            start.UseShellExecute = false;
            start.RedirectStandardOutput = true;
            Process process = Process.Start(start);
            // Output is read to the end before WaitForExit, because waiting first can block once
            // the child fills the redirected pipe.
            string output = process.StandardOutput.ReadToEnd();
            process.WaitForExit();

            Assert.Contains("Tab 三维图纸归档", output);
            // One literal with exact indentation and newlines checks the panel order, the button
            // order under each panel, and that OnStartup reports only after the last button.
            Assert.Contains("  Panel 示例院标题栏\n    Button 添加图签 | StrCreateTitleBlock | Revit.Archive.CreateTitleBlock | icon loaded\n"
                + "    Button 修改图签类型 | StrModifyTitleBlock | Revit.Archive.ModifyTitleBlock | icon loaded\n"
                + "    Button 修改图签信息 | StrModifyTitleBlockInfo | Revit.Archive.ModifyTitleBlockInfo | icon loaded\n"
                + "  Panel 归档图纸\n    Button 仅当前视图 | StrCreateCurViewSheetArchiveFile | Revit.Archive.CreateCurViewSheetArchiveFile | icon loaded\n"
                + "    Button 所有视图 | StrCreateAllViewSheetArchiveFile | Revit.Archive.CreateAllViewSheetArchiveFile | icon loaded\n"
                + "  Panel 管理功能\n    Button 图签管理 | StrTitleBlockManage | Revit.Archive.TitleBlockManage | icon loaded\n"
                + "OnStartup: Succeeded", output);
            Assert.Contains("OnShutdown: Succeeded", output);
        }

        [Fact]
        public void ASecondStartShowsTheExceptionAndFails()
        {
            UIControlledApplication application = new UIControlledApplication();
            Assert.Equal(Result.Succeeded, new Ribbon().OnStartup(application));
            using (Ui ui = new Ui())
            {
                // The same application object is reused, so this second start on it must return
                // Failed and record exactly one message containing the tab name.
                Assert.Equal(Result.Failed, new Ribbon().OnStartup(application));
                Assert.Contains("三维图纸归档", Assert.Single(ui.Messages));
            }
        }
    }
}
