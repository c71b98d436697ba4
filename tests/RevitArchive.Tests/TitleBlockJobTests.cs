/*
 * Drives the title-block commands end to end. Each test opens a sample document and registers a
 * handler on Ui that fills in the dialog the command shows. It then runs the command through
 * Revit.Run and reads the resulting parameters back. Choose and Pick act as the user in
 * Form_AddTQ, and Sizes turns a block's six size parameters into one comparable array. The file
 * list comes from the MLS service, so inserting or deleting files there changes what the dialog
 * lists.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WCF.CAD.Common;
using Xunit;

namespace Revit.Archive.Tests
{
    /// <summary>添加图签, 修改图签类型, 修改图签信息 and CreateDrawingFile, run as the host runs them, against the MLS service.</summary>
    public class TitleBlockJobTests
    {
        /// <summary>What a user does in Form_AddTQ: picks a file, 横式/立式, a size and a lengthening, then 确定.</summary>
        internal static void Choose(Form_AddTQ form, string file, bool horizontal, string size, int whole, int eighths)
        {
            // The file is picked first because the sizes that are enabled depend on its
            // orientation. Then come orientation, size and the two lengthening combos, whose
            // indices are whole lengths and eighths, and finally 确定.
            Pick(form, file);
            Ui.Get<RadioButton>(form, horizontal ? "rbH" : "rbL").Checked = true;
            Ui.Get<RadioButton>(form, size).Checked = true;
            Ui.Get<ComboBox>(form, "comboMultiple1").SelectedIndex = whole;
            Ui.Get<ComboBox>(form, "comboMultiple2").SelectedIndex = eighths;
            Ui.Get<Button>(form, "button_Insert").PerformClick();
        }

        static void Pick(Form_AddTQ form, string file)
        {
            DataGridView grid = Ui.Get<DataGridView>(form, "dataGridView_Block");
            // The first row whose file name contains the text is chosen, so the text must single
            // out one file. A text that matches no row makes First throw.
            DataGridViewRow row = grid.Rows.Cast<DataGridViewRow>().First(r => ((TitleBlockFile)r.DataBoundItem).Name.Contains(file));
            grid.CurrentCell = row.Cells[0];
            row.Selected = true;
        }

        [Fact]
        public void TitleBlockDialogEnablesSizesByOrientationCountsEighthsAndRefusesFramesOver2230()
        {
            bool a3Vertical = true, a3Horizontal = false, stayed = false, stayedWhenGone = false;
            object[] parameters = null;
            using (Ui ui = new Ui().On<Form_AddTQ>(f =>
            {
                // The A3 radio is read after each pick, because its enabled state follows the
                // orientation of the picked file.
                Pick(f, "竖向图签");
                a3Vertical = Ui.Get<RadioButton>(f, "rbA3").Enabled;
                Pick(f, "横向图签");
                a3Horizontal = Ui.Get<RadioButton>(f, "rbA3").Enabled;
                // A0 lengthened by one whole length is 1189 × 2 = 2378 mm, which is over 2230, so
                // 确定 is refused and the dialog stays open with that message.
                Choose(f, "横向图签", true, "rbA0", 1, 0);
                stayed = f.Visible && f.DialogResult == DialogResult.None;
                Ui.Get<ComboBox>(f, "comboMultiple1").SelectedIndex = 2;
                Ui.Get<ComboBox>(f, "comboMultiple2").SelectedIndex = 3;
                // GetParameters returns the orientation, the size and the lengthening as one
                // number: whole index 2 plus 3 eighths gives 2 + 3/8 = 2.375.
                parameters = f.GetParameters();
                // A file deleted at the service after the list was shown: the dialog stays open.
                TitleBlockFile gone = ServiceHepler_CAD.MLSService.TitleBlockFile_Insert(new TitleBlockFile { ParentID = 2, Name = "已删除横向图签", CreateUserID = 1 });
                // The click handler is called with null arguments to reload the list, so the file
                // just inserted at the service appears in the grid for Pick to find.
                Ui.Call(f, "treeView_Block_NodeMouseClick", null, null);
                ServiceHepler_CAD.MLSService.TitleBlockFile_Delete(gone.ID);
                // The file is gone at the service, so 确定 does not close the dialog. The final
                // message list holds only the 2230 message, so no message is recorded for this
                // case.
                Choose(f, "已删除横向图签", true, "rbA0", 0, 0);
                stayedWhenGone = f.Visible && f.DialogResult == DialogResult.None;
                // Seven eighths gives 1189 × 1.875 = 2229.375 mm, just within 2230, so this choice
                // closes the dialog with OK.
                Choose(f, "横向图签", true, "rbA0", 0, 7);
            }))
            using (Form_AddTQ form = new Form_AddTQ())
            {
                form.initView(true);
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal(new[] { "图框长度大于2230" }, ui.Messages);
            }
            Assert.False(a3Vertical);
            Assert.True(a3Horizontal);
            Assert.True(stayed);
            Assert.True(stayedWhenGone);
            Assert.Equal(new object[] { true, "A0", 2.375 }, parameters);
        }

        static double[] Sizes(Element block)
        {
            // IsHorizontal is an integer parameter and is cast to double so that all six values
            // fit in one array and compare in a single assertion.
            return new[] { (double)(int)RevitHelper.GetParameterValue(block, "IsHorizontal"), Revit.Mm(block, "Length"), Revit.Mm(block, "Width"),
                Revit.Mm(block, "GapLength"), Revit.Mm(block, "GapWidth"), Revit.Mm(block, "GapBottomRight") };
        }

        [Fact]
        public void AddTitleBlockBindsParametersDownloadsLoadsPlacesAndSizesIt()
        {
            Document doc;
            ExternalCommandData data = Revit.Open(out doc);
            string local = Path.Combine(Revit.AddinFolder, "示例单位标准图签", "示例院横向图签.rfa");
            // The local family file is deleted first, so finding it afterwards proves the command
            // downloaded it.
            if (File.Exists(local))
                File.Delete(local);
            using (new Ui().On<Form_AddTQ>(f => Choose(f, "横向图签", true, "rbA1", 0, 2)))
                Assert.Equal(Result.Succeeded, Revit.Run(new CreateTitleBlock(), data));
            // The document is saved and reopened from its path, so the checks read what was
            // persisted rather than what is in memory.
            doc.Save();

            Document saved = new Autodesk.Revit.ApplicationServices.Application().OpenDocumentFile(doc.PathName);
            Assert.True(File.Exists(local));
            FamilyInstance block = RevitHelper.GetTKFamilyInstanceOnView(saved, saved.ActiveView);
            Assert.Equal("示例院横向图签", block.Name);
            // Horizontal A1 with two eighths is 841 × 1.25 = 1051.25 mm long and 594 wide. The
            // binding gap is 25 on the long side and 10 elsewhere, and the block's left edge is
            // placed at zero.
            Assert.Equal(new[] { 1, 1051.25, 594, 25, 10, 10 }, Sizes(block));
            Assert.Equal(0, block.get_BoundingBox(saved.ActiveView).Min.X);
            // The command also binds the shared title-block parameters, so sheets get 图号 and the
            // project information gets 建设单位.
            Assert.NotNull(Revit.Sheet(saved, "A-02").get_Parameter("图号"));
            Assert.NotNull(new FilteredElementCollector(saved).OfClass(typeof(ProjectInfo)).ToElements()[0].get_Parameter("建设单位"));
        }

        [Fact]
        public void ModifyTitleBlockResizesTheFirstInstanceOrSaysThereIsNone()
        {
            Document doc;
            ExternalCommandData data = Revit.Open(out doc, "sheets.rvt.xml");
            using (new Ui().On<Form_AddTQ>(f => Choose(f, "竖向图签", false, "rbA2", 0, 2)))
                Assert.Equal(Result.Succeeded, Revit.Run(new ModifyTitleBlock(), data));
            FamilyInstance block = RevitHelper.GetTKFamilyInstanceOnView(doc, doc.ActiveView);
            // Vertical A2 keeps 420 as Length and lengthens Width to 594 × 1.25 = 742.5, with the
            // binding gap moved to GapWidth. The paper type records the two eighths as _2_8.
            Assert.Equal(new double[] { 0, 420, 742.5, 10, 25, 10 }, Sizes(block));
            Assert.Equal("PDF_A2_2_8", RevitHelper.GeneratePlottingDrawInfoViewFromTKFamilyInstance(doc, doc.ActiveView, block).PrintPaperType);

            // The default sample has no title block on its active view, so the same command fails
            // there with 没找到族.
            data = Revit.Open(out doc);
            using (Ui ui = new Ui().On<Form_AddTQ>(f => Choose(f, "竖向图签", false, "rbA2", 0, 0)))
            {
                Assert.Equal(Result.Failed, Revit.Run(new ModifyTitleBlock(), data));
                Assert.Equal(new[] { "没找到族" }, ui.Messages);
            }
        }

        [Fact]
        public void ModifyTitleBlockInfoWritesTheSheetAndTheEditedProjectFields()
        {
            Document doc;
            ExternalCommandData data = Revit.Open(out doc, "sheets.rvt.xml");
            string shownName = null, shownProject = null;
            using (new Ui().On<Form_TitleInfo>(f =>
            {
                // The dialog is filled from the sheet and the project before any edit, so these
                // reads capture the stored values.
                shownName = Ui.Get<TextBox>(f, "txtTM").Text;
                shownProject = Ui.Get<TextBox>(f, "txtXMMC").Text;
                Ui.Get<TextBox>(f, "txtTM").Text = "首层平面图";
                Ui.Get<TextBox>(f, "txtSJ_SM").Text = "李四";
                Ui.Get<TextBox>(f, "txtXMMC").Text = "示例办公楼";
                Ui.Get<Button>(f, "button_OK").PerformClick();
            }))
                Assert.Equal(Result.Succeeded, Revit.Run(new ModifyTitleBlockInfo(), data));
            Assert.Equal("一层平面图", shownName);
            Assert.Equal("示例住宅楼", shownProject);
            ViewSheet sheet = Revit.Sheet(doc, "A-01");
            Assert.Equal("首层平面图", sheet.get_Parameter("图名").AsString());
            Assert.Equal("李四", sheet.get_Parameter("设计").AsString());
            // 图号 was not edited, so it keeps its stored value.
            Assert.Equal("JS-01", sheet.get_Parameter("图号").AsString());
            Element project = new FilteredElementCollector(doc).OfClass(typeof(ProjectInfo)).ToElements()[0];
            Assert.Equal("示例办公楼", project.get_Parameter("项目名称").AsString());

            // Every box filled, then opened again and 确定 without an edit: every field stays as the dialog wrote it.
            using (new Ui().On<Form_TitleInfo>(f =>
            {
                // Each box gets its own name without the txt prefix, so every written field shows
                // which box fed it; for example, txtBL becomes BL in 比例.
                foreach (TextBox box in f.Controls.OfType<TextBox>())
                    box.Text = box.Name.Substring(3);
                Ui.Get<DateTimePicker>(f, "dtpSJRQ").Value = new System.DateTime(2024, 5, 1);
                Ui.Get<DateTimePicker>(f, "dtpQDRQ").Value = new System.DateTime(2023, 3, 1);
                Ui.Get<Button>(f, "button_OK").PerformClick();
            }))
                Assert.Equal(Result.Succeeded, Revit.Run(new ModifyTitleBlockInfo(), data));
            string written = Fields(sheet) + Fields(project);
            Assert.Contains("比例=BL;", written);
            Assert.Contains("制图=ZT_SM;", written);
            // Dates are written as the year and a two-digit month joined by 年 and 月, not as the
            // full date.
            Assert.Contains("设计日期=2024年05月;", written);
            Assert.Contains("签订日期=2023年03月;", written);
            // Opening the dialog again and confirming without edits must leave every field as
            // written and show no message, so the prefill and the write-back have to round-trip
            // exactly.
            using (Ui ui = new Ui().On<Form_TitleInfo>(f => Ui.Get<Button>(f, "button_OK").PerformClick()))
            {
                Assert.Equal(Result.Succeeded, Revit.Run(new ModifyTitleBlockInfo(), data));
                Assert.Empty(ui.Messages);
            }
            Assert.Equal(written, Fields(sheet) + Fields(project));

            data = Revit.Open(out doc);
            // On the default sample the command shows a FormMessage, which the handler closes, and
            // then fails. An empty Unanswered list shows that no dialog was left without a
            // handler.
            using (Ui ui = new Ui().On<FormMessage>(f => f.Close()))
            {
                Assert.Equal(Result.Failed, Revit.Run(new ModifyTitleBlockInfo(), data));
                Assert.Empty(ui.Unanswered);
            }
        }

        static string Fields(Element element)
        {
            return string.Concat(element.Parameters.Cast<Parameter>().Select(p => p.Definition.Name + "=" + p.AsString() + ";"));
        }

        [Fact]
        public void CreateDrawingFileMakesATestSheetWithTheChosenTitleBlock()
        {
            Document doc;
            ExternalCommandData data = Revit.Open(out doc);
            // Cancelling the dialog still counts as Succeeded and adds no sheet, so the sample
            // keeps its two.
            using (new Ui().On<Form_AddTQ>(f => Ui.Get<Button>(f, "button_Cancel").PerformClick()))
                Assert.Equal(Result.Succeeded, Revit.Run(new CreateDrawingFile(), data));
            Assert.Equal(2, RevitHelper.GetAllViewSheet(doc).Count);

            using (new Ui().On<Form_AddTQ>(f => Choose(f, "竖向图签", false, "rbA1", 0, 0)))
                Assert.Equal(Result.Succeeded, Revit.Run(new CreateDrawingFile(), data));
            // A confirmed choice adds one sheet named 测试图纸 that carries the chosen family.
            ViewSheet sheet = RevitHelper.GetAllViewSheet(doc).Single(s => s.Name == "测试图纸");
            Assert.Equal("示例院竖向图签", RevitHelper.GetTKFamilyInstanceOnView(doc, sheet).Name);

            // An application with no open document gives Failed instead of an exception.
            Assert.Equal(Result.Failed, Revit.Run(new CreateDrawingFile(), new ExternalCommandData(new UIApplication(new Autodesk.Revit.ApplicationServices.Application()))));
        }
    }
}
