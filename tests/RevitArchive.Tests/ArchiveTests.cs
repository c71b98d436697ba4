/*
 * Drives the archive and bar-code commands through Revit.Run on fresh copies of a sample document,
 * then checks what they leave behind: the bar-code parameter and drawn text on each sheet, the
 * PDFs in the ftp data folder, the drawing records in PlottingDraw.xml and the messages the Ui
 * helper captures. Every test opens its own document copy, so element counts start from the
 * fixture's state. Tests that change the add-in's settings file or BaseHelper.CurrentUser restore
 * both in a finally block, because both are shared with the other tests.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.Serialization;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WCF.CAD.Common;
using Xunit;

namespace Revit.Archive.Tests
{
    /// <summary>
    /// 仅当前视图, 所有视图, CreateArchiveFile and the two bar-code commands, run as the host runs them, against the
    /// MLS service, the FTP server and the CUPS queue that .ci/run starts.
    /// </summary>
    public class ArchiveTests
    {
        /// <summary>
        /// Root of the folder whose mls and ftp subfolders hold the drawing records and uploaded
        /// PDFs; RA_DATA, when set, takes the place of the default under the user profile.
        /// </summary>
        static string Data
        {
            get { return Environment.GetEnvironmentVariable("RA_DATA") ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.UserProfile), ".local/share/revitarchive"); }
        }

        static List<PlottingDraw> Drawings()
        {
            // Reads the whole record list again on every call, so a count taken after a second
            // archive run sees both registrations.
            using (FileStream stream = File.OpenRead(Path.Combine(Data, "mls", "PlottingDraw.xml")))
                return (List<PlottingDraw>)new DataContractSerializer(typeof(List<PlottingDraw>)).ReadObject(stream);
        }

        static string Pdf(string code)
        {
            // Reads the uploaded PDF as plain text, which is enough for Contains checks on its
            // MediaBox and sheet number; it throws if no file was uploaded under that code.
            return File.ReadAllText(Path.Combine(Data, "ftp", "Pdf", code + ".pdf"));
        }

        static string Code(Document doc, string sheet)
        {
            // The code is kept in the title block instance's BarCodeString parameter; on a sheet
            // that was never coded, the tests expect null here, as they do for A-02.
            return RevitHelper.GetTKFamilyInstanceOnView(doc, Revit.Sheet(doc, sheet)).get_Parameter("BarCodeString").AsString();
        }

        static string Drawn(Document doc, string sheet)
        {
            // Joins every text note on the sheet in ascending element-id order, so a note drawn
            // twice would show up as a repeated string rather than pass unnoticed.
            return string.Concat(Revit.OnView<TextNote>(doc, Revit.Sheet(doc, sheet)).OrderBy(t => t.Id.IntegerValue).Select(t => t.Text));
        }

        [Fact]
        public void CurrentSheetGetsACodeIsPrintedUploadedAndRegisteredAndKeepsItsCode()
        {
            Document doc;
            ExternalCommandData data = Revit.Open(out doc, "sheets.rvt.xml");
            using (Ui ui = new Ui())
            {
                // CreateCurViewSheetArchiveFile acts on the active view only, so just A-01 is
                // archived and counted in the single completion message.
                Assert.Equal(Result.Succeeded, Revit.Run(new CreateCurViewSheetArchiveFile(), data));
                Assert.Equal(new[] { "一共完成1张图纸归档" }, ui.Messages);
            }
            string code = Code(doc, "A-01");
            // Thirteen characters, the same length as the code the bar-code commands write.
            Assert.Equal(13, code.Length);
            // The drawn text is the code between two asterisks.
            Assert.Equal("*" + code + "*", Drawn(doc, "A-01"));
            ViewSheet sheet = Revit.Sheet(doc, "A-01");
            Group group = Revit.OnView<Group>(doc, sheet).Single();
            // The archive gathers its drawing into one group of 15 × 6 members; the plain bar-code
            // test counts 15 × 5 detail lines on the same sheet.
            Assert.Equal(15 * 6, group.GetMemberIds().Count);
            // Every detail line ends within 25 mm along X; dividing by Balance turns millimetres
            // into document units.
            Assert.All(Revit.OnView<DetailLine>(doc, sheet), l => Assert.True(l.get_BoundingBox(sheet).Max.X <= 25 / Revit.Balance));
            Assert.Contains("/MediaBox [0 0 2996.22 1700.79]", Pdf(code));
            Assert.Contains("A-01", Pdf(code));
            PlottingDraw drawing = Drawings().Single(d => d.BarCode == code);
            Assert.Equal(new[] { "JS-01", "一层平面图", "张三" }, new[] { drawing.DrawNumber, drawing.DrawName, drawing.DesignUser });
            // After upload, no local copy of the PDF is left in RevitAchiveFileSavedPath.
            Assert.False(File.Exists(BaseHelper.RevitAchiveFileSavedPath + code + ".pdf"));
            Assert.Null(Code(doc, "A-02"));

            // Deleting the uploaded PDF lets the second run prove it uploads again.
            File.Delete(Path.Combine(Data, "ftp", "Pdf", code + ".pdf"));
            using (Ui ui = new Ui())
                Assert.Equal(Result.Succeeded, Revit.Run(new CreateCurViewSheetArchiveFile(), data));
            // A second archive keeps the existing code and still leaves one group, yet registers a
            // second record under that code.
            Assert.Equal(code, Code(doc, "A-01"));
            Assert.Single(Revit.OnView<Group>(doc, sheet));
            Assert.Contains("A-01", Pdf(code));
            Assert.Equal(2, Drawings().Count(d => d.BarCode == code));
        }

        [Fact]
        public void AllSheetsGetTheirOwnCodesAndPapers()
        {
            Document doc;
            ExternalCommandData data = Revit.Open(out doc, "sheets.rvt.xml");
            using (Ui ui = new Ui())
            {
                // The all-sheets command archives both sheets, each with its own code.
                Assert.Equal(Result.Succeeded, Revit.Run(new CreateAllViewSheetArchiveFile(), data));
                Assert.Equal(new[] { "一共完成2张图纸归档" }, ui.Messages);
            }
            string first = Code(doc, "A-01"), second = Code(doc, "A-02");
            Assert.NotEqual(first, second);
            Assert.Contains("/MediaBox [0 0 2996.22 1700.79]", Pdf(first));
            // The MediaBox widths differ while the heights match, so each sheet is printed on its
            // own paper size.
            Assert.Contains("/MediaBox [0 0 1207.56 1700.79]", Pdf(second));
            Assert.Equal("二层平面图", Drawings().Single(d => d.BarCode == second).DrawName);
        }

        [Fact]
        public void ArchiveAfterLoginKeepsTheUserAndCancelsOnExit()
        {
            // The login form saves the user into this config file beside the add-in; its text is
            // read first so finally can put it back.
            string config = Path.Combine(Revit.AddinFolder, "WCF.AutoUpdateApplication.exe.config");
            string settings = File.ReadAllText(config);
            // With no current user, CreateArchiveFile shows the login form first.
            BaseHelper.CurrentUser = null;
            try
            {
                Document doc;
                ExternalCommandData data = Revit.Open(out doc, "sheets.rvt.xml");
                string address = null;
                // The handler walks the form through each validation message in turn: empty name,
                // empty password, wrong password, then a good login with the name saved.
                using (Ui ui = new Ui().On<LoginForm>(f =>
                {
                    TextBox name = Ui.Get<TextBox>(f, "MTB_Name"), password = Ui.Get<TextBox>(f, "MTB_Password");
                    Button login = Ui.Get<Button>(f, "MB_Login");
                    login.PerformClick();
                    name.Text = "test";
                    login.PerformClick();
                    password.Text = "wrong";
                    login.PerformClick();
                    // The server address label is read while the form is still open.
                    address = Ui.Get<Label>(f, "label_ServerAddress").Text;
                    password.Text = "test123";
                    Ui.Get<CheckBox>(f, "CheckBox_IsSaveUserName").Checked = true;
                    login.PerformClick();
                }))
                {
                    // The three refusals and the completion message arrive in one captured list,
                    // in the order the clicks produced them.
                    Assert.Equal(Result.Succeeded, Revit.Run(new CreateArchiveFile(), data));
                    Assert.Equal(new[] { "登录名称不能为空", "密码不能为空", "用户名或密码错误，登陆失败！", "一共完成1张图纸归档" }, ui.Messages);
                }
                Assert.Contains("127.0.0.1:8733", address);
                Assert.Equal("test", BaseHelper.CurrentUser.LoginName);
                // With saving checked, the settings file holds this stored value, which the form
                // later shows in its password box.
                Assert.Contains("<value>CC03E747A6AFBBCBF8BE7668ACFEBEE5</value>", File.ReadAllText(config));
                Assert.Equal(13, Code(doc, "A-01").Length);

                // A cleared user and a fresh document bring the login form back, now prefilled
                // from the settings.
                BaseHelper.CurrentUser = null;
                data = Revit.Open(out doc, "sheets.rvt.xml");
                string shown = null;
                using (new Ui().On<LoginForm>(f =>
                {
                    shown = Ui.Get<TextBox>(f, "MTB_Name").Text + " " + Ui.Get<TextBox>(f, "MTB_Password").Text;
                    // Cancel makes the command return Cancelled and leaves the sheet without a
                    // code.
                    Ui.Get<Button>(f, "button_Cancel").PerformClick();
                }))
                    Assert.Equal(Result.Cancelled, Revit.Run(new CreateArchiveFile(), data));
                Assert.Equal("test CC03E747A6AFBBCBF8BE7668ACFEBEE5", shown);
                Assert.Null(Code(doc, "A-01"));

                // 保存用户信息 unchecked: the name and password leave the settings file.
                using (Ui ui = new Ui().On<LoginForm>(f =>
                {
                    // Logging in with the prefilled values but saving unchecked still succeeds and
                    // removes both stored values from the file.
                    Ui.Get<CheckBox>(f, "CheckBox_IsSaveUserName").Checked = false;
                    Ui.Get<Button>(f, "MB_Login").PerformClick();
                }))
                    Assert.Equal(Result.Succeeded, Revit.Run(new CreateArchiveFile(), data));
                Assert.DoesNotContain("CC03E747A6AFBBCBF8BE7668ACFEBEE5", File.ReadAllText(config));
                Assert.DoesNotContain("<value>test</value>", File.ReadAllText(config));
            }
            finally
            {
                // Runs even when an assertion fails, since the settings file and CurrentUser are
                // shared with other tests.
                File.WriteAllText(config, settings);
                BaseHelper.CurrentUser = null;
            }
        }

        [Fact]
        public void AnUploadOver2GBStopsWhenItsWindowIsClosed()
        {
            // BIG plus ten hex characters gives a 13-character code that no earlier run can have
            // used.
            string code = "BIG" + Guid.NewGuid().ToString("N").Substring(0, 10).ToUpper(), folder = Path.GetTempPath();
            using (FileStream stream = File.Create(folder + code + ".pdf"))
                stream.SetLength(3L << 30);
            System.Threading.Thread worker = null;
            try
            {
                using (Ui ui = new Ui().On<UploadFileForm>(f =>
                {
                    // Waits until the upload has begun before reading the worker from the form's
                    // _newThread field and closing the window.
                    Ui.WaitFor(() => Ui.Get<ProgressBar>(f, "ProgressBar_Upload").Value > 0);
                    worker = Ui.Get<System.Threading.Thread>(f, "_newThread");
                    f.Close();
                }))
                {
                    // Closing the window makes UpLoadPdfFile return false.
                    Assert.False(new FTPHepler(FTPType.RevitArchiveSite).UpLoadPdfFile(folder, new List<PlottingDraw> { new PlottingDraw { BarCode = code } }));
                    // The worker must end within ten seconds of the close, and the cancelled
                    // upload shows no message.
                    Assert.True(worker.Join(10000));
                    Assert.Empty(ui.Messages);
                }
            }
            finally
            {
                File.Delete(folder + code + ".pdf");
                // Removes both the local source and whatever part of it reached the ftp folder.
                File.Delete(Path.Combine(Data, "ftp", "Pdf", code + ".pdf"));
            }
        }

        [Fact]
        public void ArchiveStopsOnAMissingLineStyleAMissingOrNonStandardTitleBlock()
        {
            Document doc;
            string file = Path.Combine(Revit.AddinFolder, "no-thick-line.rvt.xml");
            // A copy of the fixture with the thick-line style renamed, so the style lookup fails.
            File.WriteAllText(file, File.ReadAllText(Path.Combine(Revit.AddinFolder, "sheets.rvt.xml")).Replace("条码粗线", "粗线"));
            ExternalCommandData noStyle = Revit.Open(out doc, "no-thick-line.rvt.xml");
            ExternalCommandData noBlock = Revit.Open(out doc);
            ExternalCommandData nonStandard = Revit.Open(out doc, "sheets.rvt.xml");
            // Setting GapLength to 20 mm makes this title block non-standard; doc now refers to
            // this third document, which the final check inspects.
            RevitHelper.GetTKFamilyInstanceOnView(doc, doc.ActiveView).get_Parameter("GapLength").Set(20 / Revit.Balance);
            using (Ui ui = new Ui())
            {
                // The three documents fail in this order, each with its own message.
                foreach (ExternalCommandData data in new[] { noStyle, noBlock, nonStandard })
                    Assert.Equal(Result.Failed, Revit.Run(new CreateCurViewSheetArchiveFile(), data));
                Assert.Equal(new[] { "请确认线型中包含名为“条码粗线”的线型！", "视图中未检测出示例单位标准图签", "使用了不符合示例单位标准的图签！" }, ui.Messages);
            }
            // No group is left on the non-standard sheet, so the failure comes before anything is
            // drawn.
            Assert.Empty(Revit.OnView<Group>(doc, doc.ActiveView));
        }

        [Fact]
        public void BarCodeOfTheCurrentSheetIsDrawnOnceAndNeedsTheLineStyles()
        {
            Document doc;
            ExternalCommandData data = Revit.Open(out doc, "sheets.rvt.xml");
            // Running twice checks that a second run does not add a second drawing.
            Assert.Equal(Result.Succeeded, Revit.Run(new CreateCurViewSheetBarCode(), data));
            Assert.Equal(Result.Succeeded, Revit.Run(new CreateCurViewSheetBarCode(), data));
            // This fixture gets the same code on every sheet it is drawn on.
            Assert.Equal("E2974D3D-6662", Code(doc, "A-01"));
            Assert.Equal("*E2974D3D-6662*", Drawn(doc, "A-01"));
            // The line count after two runs equals one drawing's worth, and the inactive sheet
            // gets none.
            Assert.Equal(15 * 5, Revit.OnView<DetailLine>(doc, Revit.Sheet(doc, "A-01")).Count);
            Assert.Empty(Revit.OnView<DetailLine>(doc, Revit.Sheet(doc, "A-02")));

            string file = Path.Combine(Revit.AddinFolder, "no-thin-line.rvt.xml");
            // Renaming the thin-line style makes the command fail with its message.
            File.WriteAllText(file, File.ReadAllText(Path.Combine(Revit.AddinFolder, "sheets.rvt.xml")).Replace("条码细线", "细线2"));
            data = Revit.Open(out doc, "no-thin-line.rvt.xml");
            using (Ui ui = new Ui())
            {
                Assert.Equal(Result.Failed, Revit.Run(new CreateCurViewSheetBarCode(), data));
                Assert.Equal(new[] { "请确认线型中包含名为“条码细线”的线型！" }, ui.Messages);
            }

            data = Revit.Open(out doc, "sheets.rvt.xml");
            // A non-standard title block here only produces a message: the command still returns
            // Succeeded but draws no lines.
            RevitHelper.GetTKFamilyInstanceOnView(doc, doc.ActiveView).get_Parameter("GapLength").Set(20 / Revit.Balance);
            using (Ui ui = new Ui())
            {
                Assert.Equal(Result.Succeeded, Revit.Run(new CreateCurViewSheetBarCode(), data));
                Assert.Equal(new[] { "使用了不符合示例单位标准的图签！" }, ui.Messages);
            }
            Assert.Empty(Revit.OnView<DetailLine>(doc, doc.ActiveView));
        }

        /// <summary>Offsets of the bars from the code's start, in bar widths, and which of them are thick.</summary>
        static void AssertGuardBars(Document doc, ViewSheet sheet, Func<XYZ, double> along, double start)
        {
            // Takes the first five lines drawn, in element-id order.
            List<DetailLine> bars = Revit.OnView<DetailLine>(doc, sheet).OrderBy(l => l.Id.IntegerValue).Take(5).ToList();
            // Each offset is the line's minimum along the chosen axis minus the start, scaled by
            // Balance and rounded to three places.
            double[] offsets = bars.Select(l => Math.Round((along(l.get_BoundingBox(sheet).Min) - start) * Revit.Balance, 3)).ToArray();
            Assert.Equal(new[] { 0.125, 1.375, 2.25, 3.5, 4.375 }, offsets);
            Assert.Equal(new[] { "条码细线", "条码细线", "条码粗线", "条码粗线", "条码细线" }, bars.Select(l => l.LineStyle.Name));
        }

        [Fact]
        public void BarCodesOfAllSheetsRunAlongTheBindingStripInBothOrientations()
        {
            Document doc;
            ExternalCommandData data = Revit.Open(out doc, "sheets.rvt.xml");
            Assert.Equal(Result.Succeeded, Revit.Run(new CreateAllViewSheetBarCode(), data));
            Assert.Equal("*E2974D3D-6662*", Drawn(doc, "A-01"));
            Assert.Equal("*E2974D3D-6662*", Drawn(doc, "A-02"));
            // A-01's bars run along Y and A-02's along X, both starting 10 mm in, so one pattern
            // check covers both orientations.
            AssertGuardBars(doc, Revit.Sheet(doc, "A-01"), p => p.Y, 10 / Revit.Balance);
            AssertGuardBars(doc, Revit.Sheet(doc, "A-02"), p => p.X, 10 / Revit.Balance);
        }
    }
}
