/*
 * Exercises RevitHelper's title-block rules on documents opened from sample files, with no dialog
 * or service involved. The tests cover sizing a block, recognising size and paper type from a
 * placed block, finding elements in the binding strip, and binding shared parameters. Recognition
 * reads back what UpdateInstanceTQParameters wrote, so sizing and recognition rest on one set of
 * rules for sizes, gaps and eighths.
 */
using System.IO;
using System.Reflection;
using Autodesk.Revit.DB;
using Xunit;

namespace Revit.Archive.Tests
{
    /// <summary>The title-block rules the title-block and archive jobs rest on, on the Revit stand-in alone.</summary>
    public class TitleBlockRuleTests
    {
        [Fact]
        public void SizesPutTheBindingGapOnTheLongSideAndNarrowTheOtherGapsForA3AndA4()
        {
            Document doc;
            Revit.Open(out doc, "sheets.rvt.xml");
            FamilyInstance block = RevitHelper.GetTKFamilyInstanceOnView(doc, doc.ActiveView);

            // Horizontal A0 lengthened by half is 1189 × 1.5 = 1783.5 mm long and 841 wide, with
            // the 25 mm binding gap on the length side and 10 mm on the other gaps.
            Assert.True(RevitHelper.UpdateInstanceTQParameters(block, true, "A0", 0.5));
            Assert.Equal(new double[] { 1, 1783.5, 841, 25, 10, 10 }, Sizes(block));
            // A vertical frame keeps its long side as Width, so the 25 mm gap moves to GapWidth.
            Assert.True(RevitHelper.UpdateInstanceTQParameters(block, false, "A1", 0));
            Assert.Equal(new double[] { 0, 594, 841, 10, 25, 10 }, Sizes(block));
            // A3 and A4 narrow the two non-binding gaps from 10 to 5 mm.
            Assert.True(RevitHelper.UpdateInstanceTQParameters(block, true, "A3", 0));
            Assert.Equal(new double[] { 1, 420, 297, 25, 5, 5 }, Sizes(block));
            // Vertical A4 lengthened by one eighth gives 297 × 1.125 = 334.125 mm.
            Assert.True(RevitHelper.UpdateInstanceTQParameters(block, false, "A4", 0.125));
            Assert.Equal(new double[] { 0, 210, 334.125, 5, 25, 5 }, Sizes(block));
        }

        static double[] Sizes(FamilyInstance block)
        {
            return new[] { (double)(int)RevitHelper.GetParameterValue(block, "IsHorizontal"), Revit.Mm(block, "Length"), Revit.Mm(block, "Width"),
                Revit.Mm(block, "GapLength"), Revit.Mm(block, "GapWidth"), Revit.Mm(block, "GapBottomRight") };
        }

        [Fact]
        public void RecognitionReadsTheSizeFromTheShortSideAndTheLengtheningInEighths()
        {
            Document doc;
            Revit.Open(out doc, "sheets.rvt.xml");
            ViewSheet horizontal = Revit.Sheet(doc, "A-01"), vertical = Revit.Sheet(doc, "A-02");
            FamilyInstance block = RevitHelper.GetTKFamilyInstanceOnView(doc, horizontal);

            PlottingDrawInfoView pdiv = RevitHelper.GeneratePlottingDrawInfoViewFromTKFamilyInstance(doc, horizontal, block);
            // The size is read from the short side, 594 for A1, and the extra length as eighths:
            // 1051.25 / 841 = 1.25, which is two eighths, hence PDF_A1_2_8. DrawWidth holds 1051.
            Assert.Equal("A1", pdiv.TKType);
            Assert.Equal("PDF_A1_2_8", pdiv.PrintPaperType);
            Assert.True(pdiv.IsHorizontal);
            Assert.Equal(1051m, pdiv.DrawWidth);

            pdiv = RevitHelper.GeneratePlottingDrawInfoViewFromTKFamilyInstance(doc, vertical, RevitHelper.GetTKFamilyInstanceOnView(doc, vertical));
            Assert.Equal("A2", pdiv.TKType);
            // Without lengthening, the paper type has no eighths suffix.
            Assert.Equal("PDF_A2", pdiv.PrintPaperType);
            Assert.Equal(594m, pdiv.DrawWidth);

            // After the block is resized to A4, recognition follows the new parameters.
            RevitHelper.UpdateInstanceTQParameters(block, true, "A4", 0);
            pdiv = RevitHelper.GeneratePlottingDrawInfoViewFromTKFamilyInstance(doc, horizontal, block);
            Assert.Equal("PDF_A4", pdiv.PrintPaperType);

            // Moving GapLength away from the standard binding gap makes the block unrecognisable.
            // The method returns null and shows one message instead of guessing a size.
            block.get_Parameter("GapLength").Set(20 / Revit.Balance);
            using (Ui ui = new Ui())
            {
                Assert.Null(RevitHelper.GeneratePlottingDrawInfoViewFromTKFamilyInstance(doc, horizontal, block));
                Assert.Equal(new[] { "使用了不符合示例单位标准的图签！" }, ui.Messages);
            }
        }

        [Fact]
        public void TheStripIsOccupiedOnlyByElementsWhollyInsideTheBindingGap()
        {
            Document doc;
            Revit.Open(out doc, "sheets.rvt.xml");
            foreach (ViewSheet sheet in new[] { Revit.Sheet(doc, "A-01"), Revit.Sheet(doc, "A-02") })
            {
                PlottingDrawInfoView pdiv = RevitHelper.GeneratePlottingDrawInfoViewFromTKFamilyInstance(doc, sheet, RevitHelper.GetTKFamilyInstanceOnView(doc, sheet));
                // A freshly opened sheet has nothing in the strip, and a note at the frame's
                // middle still leaves it empty.
                Assert.False(RevitHelper.IsHavedBarCode(doc, sheet, pdiv));
                XYZ middle = new XYZ((pdiv.Min.X + pdiv.Max.X) / 2, (pdiv.Min.Y + pdiv.Max.Y) / 2, 0);
                doc.Create.NewTextNote(sheet, middle, new XYZ(1, 0, 0), new XYZ(0, 1, 0), 0, TextAlignFlags.TEF_ALIGN_LEFT, "outside");
                Assert.False(RevitHelper.IsHavedBarCode(doc, sheet, pdiv));
                // The strip is the binding gap: the left edge of a horizontal frame (10 mm in from
                // Min.X) or the top edge of a vertical one (10 mm below Max.Y). A note placed
                // there makes IsHavedBarCode true.
                XYZ inStrip = pdiv.IsHorizontal ? new XYZ(pdiv.Min.X + 10 / Revit.Balance, middle.Y, 0) : new XYZ(middle.X, pdiv.Max.Y - 10 / Revit.Balance, 0);
                doc.Create.NewTextNote(sheet, inStrip, new XYZ(1, 0, 0), new XYZ(0, 1, 0), 0, TextAlignFlags.TEF_ALIGN_LEFT, "inside");
                Assert.True(RevitHelper.IsHavedBarCode(doc, sheet, pdiv));
            }
        }

        static Element Info(Document doc)
        {
            return new FilteredElementCollector(doc).OfClass(typeof(ProjectInfo)).ToElements()[0];
        }

        [Fact]
        public void SharedParametersAreBoundOnceAndNeedTheirFile()
        {
            Document doc;
            Autodesk.Revit.UI.ExternalCommandData data = Revit.Open(out doc);
            // Reflection sets RevitHelper's private static app field to the application of the
            // opened document before the helper is called directly.
            typeof(RevitHelper).GetField("app", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, data.Application.Application);
            string file = Path.Combine(Revit.AddinFolder, "TitleBlockParameters.txt");
            // The shared-parameter file is moved aside for the missing-file case and moved back in
            // finally, so later tests still find it even if an assertion fails.
            File.Move(file, file + ".away");
            try
            {
                using (Ui ui = new Ui())
                {
                    Assert.False(RevitHelper.InitSharedParametersForTitleBlock(doc));
                    Assert.Equal(new[] { "名称为TitleBlockParameters.txt的共享参数文件不存在" }, ui.Messages);
                }
            }
            finally
            {
                File.Move(file + ".away", file);
            }
            // The failed call left no parameter bound.
            Assert.Null(Info(doc).get_Parameter("项目总负责人"));

            Assert.True(RevitHelper.InitSharedParametersForTitleBlock(doc));
            Info(doc).get_Parameter("项目总负责人").Set("王五");
            // A second call keeps the existing binding and the value already set on it.
            Assert.True(RevitHelper.InitSharedParametersForTitleBlock(doc));
            Assert.Equal("王五", Info(doc).get_Parameter("项目总负责人").AsString());
            // Sheets receive their own shared parameters as well.
            Assert.NotNull(Revit.Sheet(doc, "A-02").get_Parameter("技术总负责人"));
        }
    }
}
