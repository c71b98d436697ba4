/*
 * Draws Code 39 barcodes as detail lines and text notes in the binding strip of Revit sheet title
 * blocks, prints those sheets to PDF files named by their barcode, uploads them, and creates or
 * edits title-block instances and the shared parameters they read. The public entry points first
 * store the Application in app, which the line-drawing and shared-parameter helpers use. Archiving
 * runs ArchivePrint, then GenerateArchiveFiles, then InitForArchiveFile once, then
 * GenerateArchiveFile for each chosen sheet, which reads the title block, draws a barcode if the
 * strip is empty, and prints. The line-style list, the two bar styles and _ProjectInfo are shared
 * static state, so their loaders must run before anything reads them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Drawing.Printing;
using System.Windows.Forms;
using System.Threading;
using Autodesk.Revit.ApplicationServices;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;
using WCF.CAD.Common;
using Color = System.Drawing.Color;
using View = Autodesk.Revit.DB.View;
using PaperSize = Autodesk.Revit.DB.PaperSize;
using PrintRange = Autodesk.Revit.DB.PrintRange;

namespace Revit.Archive
{
    /// <summary>
    /// All members are static, so the fields below keep their values from one command to the next
    /// within the session; a command that skips a loading step works with whatever the previous
    /// command left there.
    /// </summary>
    public static class RevitHelper
    {
        /// <summary>
        /// Holds the Application taken from the UIApplication by each public entry point.
        /// DrawHorizontalLine, DrawVerticalLine and InitSharedParametersForTitleBlock create lines
        /// and category sets through it, so they depend on an entry point having set it first;
        /// while it is null those calls throw.
        /// </summary>
        static Autodesk.Revit.ApplicationServices.Application app = null;
        #region 条形码

        /// <summary>
        /// Line styles listed under the Lines category, rebuilt on each call to GetAllGraphicStyle.
        /// It stays null until the first call, and GetGraphicsStyleByName searches only this list,
        /// never the document itself.
        /// </summary>
        private static List<GraphicsStyle> _GraphicsStyleList = null;
        /// <summary>
        /// Style for narrow bars, looked up by the name 条码细线 in CreateBarCode and
        /// InitForArchiveFile; the barcode drawing methods pass it for every '0' in the bar part of
        /// a pattern.
        /// </summary>
        private static GraphicsStyle _ThinLineGraphicsStyle = null;
        /// <summary>
        /// Style for wide bars, looked up by the name 条码粗线; the barcode drawing methods pass it for
        /// every '1' in the bar part of a pattern.
        /// </summary>
        private static GraphicsStyle _ThickLineGraphicsStyle = null;
        /// <summary>
        /// Conversion factor between the integer sizes kept in PlottingDrawInfoView and the values
        /// stored in the title-block parameters. Sizes are divided by it when written
        /// (UpdateInstanceTQParameters) and multiplied by it when read
        /// (GeneratePlottingDrawInfoViewFromTKFamilyInstance), so a gap written as 25 / factor
        /// reads back as 25 after rounding. Bar widths, barcode offsets and the barcode strip are
        /// divided by it as well.
        /// </summary>
        static double _BalanceParameter = 304.7962962962963;
        /// <summary>
        /// Builds a "BBB-GGG-RRR-AAA" string from an element's material colour and transparency.
        /// Materials are visited in order and each one overwrites the result, so with several
        /// materials the last one wins; a null element, or one with no materials, gives an empty
        /// string.
        /// </summary>
        public static string GetElementColor(Element elem)
        {
            string color = string.Empty;
            if (null == elem)
            {
                return color;
            }

            MaterialSet mates = elem.Materials;
            foreach (Material mate in mates)
            {
                // The colour parameter's integer goes through Color.FromArgb(int), which reads it
                // as 0xAARRGGBB bytes; only its R, G and B components are used below, and the
                // alpha is recomputed from the transparency.
                Color rgb = Color.FromArgb((int)GetParameterValue(mate, BuiltInParameter.MATERIAL_PARAM_COLOR));

                int transparency = (int)GetParameterValue(mate, BuiltInParameter.MATERIAL_PARAM_TRANSPARENCY);

                // Transparency is a percentage: 0 gives alpha 255, 40 gives (1 - 0.4) * 255 = 153,
                // and 100 gives 0. The cast truncates, so 33 gives 170.85, stored as 170.
                int alpha = (int)((1 - transparency / 100.0) * 255);
                // Components are written blue first, then green, red and alpha, each padded to
                // three digits: B = 5, G = 128, R = 255 and alpha 153 give "005-128-255-153".
                color = rgb.B.ToString("000") +
                "-" + rgb.G.ToString("000") +
                "-" + rgb.R.ToString("000") +
                "-" + alpha.ToString("000");

            }

            return color;

        }
        #endregion
        #region 低层代码
        /// <summary>
        /// Returns a parameter's value boxed according to its storage type: double for Double,
        /// ElementId, int for Integer, string for String, and the display text from AsValueString
        /// for None. It returns null when the element lacks the parameter and also when anything
        /// throws, including a null element, so callers cannot tell a missing parameter from an
        /// error.
        /// </summary>
        public static object GetParameterValue(Element elem, BuiltInParameter builtInParameter)
        {
            try
            {
                Parameter parameter = elem.get_Parameter(builtInParameter);

                if (null != parameter)
                {
                    switch (parameter.StorageType)
                    {
                        case StorageType.Double:
                            return parameter.AsDouble();
                        case StorageType.ElementId:
                            return parameter.AsElementId();
                        case StorageType.Integer:
                            return parameter.AsInteger();
                        case StorageType.None:
                            return parameter.AsValueString();
                        case StorageType.String:
                            return parameter.AsString();
                        default:
                            break;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }
        public static object GetParameterValue(Element elem, string ParameterName)
        {
            try
            {
                Parameter parameter = elem.get_Parameter(ParameterName);

                if (null != parameter)
                {
                    switch (parameter.StorageType)
                    {
                        case StorageType.Double:
                            return parameter.AsDouble();
                        case StorageType.ElementId:
                            return parameter.AsElementId();
                        case StorageType.Integer:
                            return parameter.AsInteger();
                        case StorageType.None:
                            return parameter.AsValueString();
                        case StorageType.String:
                            return parameter.AsString();
                        default:
                            break;
                    }
                }

                return null;
            }
            catch
            {
                return null;
            }
        }
        /// <summary>
        /// 用于创建图纸时批量写入参数的函数
        /// </summary>
        /// <param name="Parameters"></param>
        /// <param name="paraName"></param>
        /// <param name="ValueType"></param>
        /// <param name="value"></param>
        public static void SetParameterByName(ParameterSet Parameters, string paraName, int ValueType, object value)
        {
            // Sets every parameter in the set whose definition name matches, so duplicates under
            // one name all receive the value. It has no try/catch, so a failed conversion or Set
            // throws to the caller, and like any Revit model change it needs an open transaction.
            foreach (Parameter para in Parameters)
            {
                if (para.Definition.Name == paraName)
                {
                    // ValueType codes: 0 double, 1 ElementId, 2 int, 3 string; any other code is
                    // treated like 0. With code 1 a value that is not an ElementId becomes null
                    // through the as cast.
                    switch (ValueType)
                    {
                        case 0:
                            para.Set(Convert.ToDouble(value));
                            break;
                        case 1:
                            para.Set(value as ElementId);
                            break;
                        case 2:
                            para.Set(Convert.ToInt32(value));
                            break;
                        case 3:
                            para.Set(value.ToString());
                            break;
                        default:
                            para.Set(Convert.ToDouble(value));
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// 修改元素参数值
        /// </summary>
        /// <param name="elem">族实例</param>
        /// <param name="paraName">参数名称</param>
        /// <param name="ValueType">值类型</param>
        /// <param name="value">修改的值</param>
        /// <returns>操作成功与否</returns>
        public static bool SetParameterValue(Element elem, string paraName, int ValueType, object value)
        {
            // Changes only the first parameter whose definition name matches and returns true once
            // it is set; false when no name matches or when anything throws. The caller must have
            // a transaction open: InsertBarCode, ModifyTitleBlockInfo and the two text-drawing
            // methods each start one before calling.
            try
            {
                ParameterSet Parameters = elem.Parameters;
                foreach (Parameter para in Parameters)
                {
                    if (para.Definition.Name == paraName)
                    {
                        // Same ValueType codes as SetParameterByName. A value that does not
                        // convert, or a null value with code 3, throws inside the try and comes
                        // back as false.
                        switch (ValueType)
                        {
                            case 0:
                                para.Set(Convert.ToDouble(value));
                                break;
                            case 1:
                                para.Set(value as ElementId);
                                break;
                            case 2:
                                para.Set(Convert.ToInt32(value));
                                break;
                            case 3:
                                para.Set(value.ToString());
                                break;
                            default:
                                para.Set(Convert.ToDouble(value));
                                break;
                        }
                        return true;
                    }
                }

                return false;
            }
            catch (Exception exp)
            {
                return false;
            }
        }
        #endregion
        #region 批量生成条形码

        //批量生成条形码
        public static bool CreateBarCode(UIApplication uiApp, bool isAllViewSheet = false)
        {
            // Stores the Application first because DrawHorizontalLine and DrawVerticalLine create
            // their Line objects through app.
            app = uiApp.Application;
            Document doc = uiApp.ActiveUIDocument.Document;

            List<ViewSheet> ViewSheetList = GetAllViewSheet(doc);
            // Every sheet this command processes receives the same fixed text; each of its
            // characters has a pattern in ConvertCode39.
            string barCode = "E2974D3D-6662";

            // The style list must be filled before the two name lookups; the command stops with a
            // message if either style is missing, before any sheet is touched.
            GetAllGraphicStyle(doc);
            _ThinLineGraphicsStyle = GetGraphicsStyleByName("条码细线");
            _ThickLineGraphicsStyle = GetGraphicsStyleByName("条码粗线");
            if (null == _ThinLineGraphicsStyle)
            {
                MessageBox.Show("请确认线型中包含名为“条码细线”的线型！");
                return false;
            }
            else if (null == _ThickLineGraphicsStyle)
            {
                MessageBox.Show("请确认线型中包含名为“条码粗线”的线型！");
                return false;
            }

            Transaction trans = new Transaction(doc, "Document");
            // When isAllViewSheet is false only the sheet whose Id equals the active view's Id is
            // processed; if the active view is not a sheet, nothing is drawn.
            foreach (ViewSheet vs in ViewSheetList)
            {
                if (isAllViewSheet)
                {
                    CreateBarCodeOnView(doc, vs, barCode);
                }
                else
                {

                    if (vs.Id == doc.ActiveView.Id)
                    {
                        CreateBarCodeOnView(doc, vs, barCode);
                    }
                }
            }

            // Returns true whatever CreateBarCodeOnView reported for each sheet.
            return true;
        }

        //为视图中的标题栏插入条形码
        public static bool CreateBarCodeOnView(Document doc, ViewSheet vs, string barCode)
        {
            // Uses the first title block found on the sheet. A sheet without one is left alone and
            // still counts as success.
            FamilyInstance TKFamilyInstance = GetTKFamilyInstanceOnView(doc, vs);

            if (null != TKFamilyInstance)
            {
                PlottingDrawInfoView pdiv = GeneratePlottingDrawInfoViewFromTKFamilyInstance(doc, vs, TKFamilyInstance);
                // A title block that is not recognised has been reported; its sheet is left alone.
                if (null == pdiv)
                    return false;
                // IsHavedBarCode treats any element lying inside the binding strip as an existing
                // barcode, so the strip has to be empty for bars to be drawn. The text is stored
                // on pdiv first because InsertBarCode reads BarCodeString from it.
                if (!IsHavedBarCode(doc, vs, pdiv))
                {
                    pdiv.BarCodeString = barCode;
                    InsertBarCode(doc, vs, TKFamilyInstance, pdiv);
                }
            }

            return true;
        }

        //获取项目中所有的图纸
        public static List<ViewSheet> GetAllViewSheet(Document doc)
        {
            // Collects every ViewSheet in the document in collector order; the is check only
            // converts the filtered elements to ViewSheet.
            List<ViewSheet> ViewSheetList = new List<ViewSheet>();

            ElementClassFilter filter = new ElementClassFilter(typeof(ViewSheet));
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            IList<Element> elements = collector.WherePasses(filter).ToElements();

            foreach (Element elem in elements)
            {
                if (elem is ViewSheet)
                    ViewSheetList.Add(elem as ViewSheet);
            }

            return ViewSheetList;
        }

        //查找视图中已经绘制的条形码
        public static bool FindBarCodeOnView(Document doc, View currentProcessView)
        {
            // Reports whether any group in the document is owned by the given view and has
            // "BarCode" in its name. Every group in the document is scanned, and the name test is
            // case-sensitive.
            ElementClassFilter filter = new ElementClassFilter(typeof(Autodesk.Revit.DB.Group));
            FilteredElementCollector collector = new FilteredElementCollector(doc);
            IList<Element> elements = collector.WherePasses(filter).ToElements();
            foreach (Element elem in elements)
            {
                if (elem.OwnerViewId == currentProcessView.Id && elem.Name.Contains("BarCode"))
                {
                    return true;
                }

            }
            return false;
        }

        //在视图中插入标准39码的条形码
        public static bool InsertBarCode(Document doc, View currentProcessView, FamilyInstance TKFamilyInstance, PlottingDrawInfoView pdiv)
        {
            // Draws pdiv.BarCodeString as Code 39 bars at pdiv.BarCodePosition, groups the new
            // elements and writes the text into the title block's BarCodeString parameter. Each
            // line and text note is committed in its own transaction by the drawing helpers, so a
            // failure part way leaves the elements drawn so far in the model, outside any group.
            try
            {
                double currentPosition;

                double barCodeHeight = pdiv.BarCodeHeight;
                // Narrow bars are a quarter of this width. With FactScale set to 1 by
                // GeneratePlottingDrawInfoViewFromTKFamilyInstance this is 1 / _BalanceParameter,
                // the same factor the title-block sizes use, so a wide bar is one size unit wide.
                double widthC = pdiv.FactScale / _BalanceParameter;//画线线宽
                // Code 39 frames the data with '*' start and stop characters, so a 13-character
                // code is drawn as 15 symbols.
                string BarCode = "*" + pdiv.BarCodeString + "*";
                XYZ startPoint = pdiv.BarCodePosition;
                ElementSet elemSet = new ElementSet();
                // Each call returns the running coordinate just past the character's last bar; the
                // next character starts widthC / 4 beyond it, one narrow gap. Horizontal sheets
                // advance along Y, vertical ones along X.
                for (int i = 0; i < BarCode.Length; i++)
                {
                    if (pdiv.IsHorizontal)
                    {
                        currentPosition = DrawHorizontalBarCode39(doc, currentProcessView, ref elemSet, startPoint, BarCode.Substring(i, 1), barCodeHeight, widthC);
                        startPoint = new XYZ(startPoint.X, currentPosition + widthC / 4, startPoint.Z);
                    }
                    else
                    {

                        currentPosition = DrawVerticalBarCode39(doc, currentProcessView, ref elemSet, startPoint, BarCode.Substring(i, 1), barCodeHeight, widthC);
                        startPoint = new XYZ(currentPosition + widthC / 4, startPoint.Y, startPoint.Z);

                    }
                }
                // Grouping comes after all characters are drawn because NewGroup needs the
                // complete ElementSet that the drawing helpers filled.
                Transaction trans = new Transaction(doc, "BarCode Group");
                trans.Start();
                doc.Create.NewGroup(elemSet);
                trans.Commit();
                trans.Dispose();

                //将条码信息写入参数
                trans = new Transaction(doc, "BarCodeString");
                // GenerateArchiveFile reads this parameter back when it finds the strip already
                // occupied, so later printing and upload use the same text as the bars. If the
                // title block has no such parameter, SetParameterValue returns false and the
                // method still returns true.
                trans.Start();
                SetParameterValue(TKFamilyInstance, "BarCodeString", 3, pdiv.BarCodeString);
                trans.Commit();
                trans.Dispose();

                return true;
            }
            catch (Exception)
            {
                BaseHelper.ShowInformation("生成条形码出错！");
                return false;
            }
        }

        /// <summary>
        /// 绘画横向的条形码
        /// </summary>
        /// <param name="curView">当前视图</param>
        /// <param name="startPoint">起始点</param>
        /// <param name="BarCode">条码内容</param>
        /// <param name="Height">高度</param>
        /// <param name="lineWidth">线宽</param>
        /// <returns>返回绘画的位置</returns>
        public static double DrawHorizontalBarCode39(Document doc, View currentProcessView, ref ElementSet elemSet, XYZ startPoint, string BarCode, double Height, double lineWidth)
        {
            //调用转换函数，转换BarCode为"01010101"形式的字符串数组。
            string BarCode39 = ConvertCode39(BarCode);
            // Works along Y: currentPosition starts at the character's start and moves as bars and
            // spaces are added, while each bar runs along X. For a character ConvertCode39 cannot
            // encode, only its label is drawn and the start position comes back unchanged.
            double currentPosition = startPoint.Y;
            try
            {
                // The start point is then moved by half a wide-bar width along X, which cancels
                // the half-width pull-in in DrawHorizontalLine, so a wide bar's end lands on the
                // given X.
                double beginposition = startPoint.Y;
                //根据基准点绘制。
                startPoint = new XYZ(startPoint.X + lineWidth / 2, startPoint.Y, startPoint.Z);

                // Only a 9-character pattern is drawn; the 5-character "error" result skips the
                // bars but still gets a label.
                if (BarCode39.Length == 9)
                {
                    //绘制该BarCode的前5位。
                    for (int i = 0; i < 5; i++)
                    {
                        // The first five pattern characters are the bars and the last four the
                        // spaces between them. A '1' bar is drawn with the thick style lineWidth
                        // wide and a '0' bar with the thin style lineWidth / 4 wide; the position
                        // moves half the width, the bar is drawn at that centre, then the position
                        // moves the other half.
                        if (BarCode39.Substring(i, 1) == "1")
                        {
                            currentPosition = currentPosition + lineWidth / 2;
                            startPoint = new XYZ(startPoint.X, currentPosition, startPoint.Z);
                            DrawHorizontalLine(doc, currentProcessView, ref elemSet, startPoint, Height, lineWidth, _ThickLineGraphicsStyle);
                            currentPosition = currentPosition + lineWidth / 2;
                        }
                        else
                        {
                            currentPosition = currentPosition + lineWidth / 8;
                            startPoint = new XYZ(startPoint.X, currentPosition, startPoint.Z);
                            DrawHorizontalLine(doc, currentProcessView, ref elemSet, startPoint, Height, lineWidth / 4, _ThinLineGraphicsStyle);
                            currentPosition = currentPosition + lineWidth / 8;
                        }
                        // Only the first four bars are followed by a space, read from pattern
                        // position i + 5: '1' leaves lineWidth, '0' leaves lineWidth / 4. For a
                        // made-up pattern with bars wide, narrow, narrow, narrow, wide and spaces
                        // narrow, wide, narrow, narrow, the character spans 2.75w + 1.75w = 4.5w.
                        if (i != 8 && i < 4)
                        {
                            if (BarCode39.Substring(i + 5, 1) == "1")
                            {
                                currentPosition = currentPosition + lineWidth;
                            }
                            else
                            {
                                currentPosition = currentPosition + lineWidth / 4;
                            }
                        }
                    }
                }
                //在下方绘制BarCode
                XYZ orignPoint = new XYZ(startPoint.X + Height / 6 - lineWidth / 2, (beginposition + currentPosition) / 2, startPoint.Z);
                // The label sits Height / 6 past the bars' start edge on the +X side (the
                // lineWidth / 2 cancels the earlier shift), centred on the character's span, with
                // a text size of a third of the bar height.
                DrawHorizontalText(doc, currentProcessView, ref elemSet, orignPoint, Height / 3, BarCode);

            }
            catch (Exception)
            { }
            return currentPosition;
        }

        /// <summary>
        /// 绘制纵向条形码
        /// </summary>
        /// <param name="curView">当前视图</param>
        /// <param name="startPoint">起始点</param>
        /// <param name="BarCode">条码内容</param>
        /// <param name="Height">高度</param>
        /// <param name="lineWidth">线宽</param>
        /// <returns></returns>
        public static double DrawVerticalBarCode39(Document doc, View currentProcessView, ref ElementSet elemSet, XYZ startPoint, string BarCode, double Height, double lineWidth)
        {
            //调用转换函数，转换BarCode为"01010101"形式的字符串数组。
            string BarCode39 = ConvertCode39(BarCode);
            // Mirror of DrawHorizontalBarCode39 for vertical sheets: the running coordinate is X,
            // bars run along Y, and the same width and spacing rules apply.
            double currentPosition = startPoint.X;
            try
            {
                // The start point is then moved down by half a wide-bar width, which
                // DrawVerticalLine's half-width pull-in cancels, so a wide bar starts on the given
                // Y.
                double beginposition = startPoint.X;
                //根据基准点绘制。
                startPoint = new XYZ(startPoint.X, startPoint.Y - lineWidth / 2, startPoint.Z);

                if (BarCode39.Length == 9)
                {
                    //绘制该BarCode的前5位。
                    for (int i = 0; i < 5; i++)
                    {
                        if (BarCode39.Substring(i, 1) == "1")
                        {
                            currentPosition = currentPosition + lineWidth / 2;
                            startPoint = new XYZ(currentPosition, startPoint.Y, startPoint.Z);
                            DrawVerticalLine(doc, currentProcessView, ref elemSet, startPoint, Height, lineWidth, _ThickLineGraphicsStyle);
                            currentPosition = currentPosition + lineWidth / 2;
                        }
                        else
                        {
                            currentPosition = currentPosition + lineWidth / 8;
                            startPoint = new XYZ(currentPosition, startPoint.Y, startPoint.Z);
                            DrawVerticalLine(doc, currentProcessView, ref elemSet, startPoint, Height, lineWidth / 4, _ThinLineGraphicsStyle);
                            currentPosition = currentPosition + lineWidth / 8;

                        }
                        // As in the horizontal drawing, pattern positions 5 to 8 give the spaces
                        // after the first four bars.
                        if (i != 8 && i < 4)
                        {
                            if (BarCode39.Substring(i + 5, 1) == "1")
                            {
                                currentPosition = currentPosition + lineWidth;
                            }
                            else
                            {
                                currentPosition = currentPosition + lineWidth / 4;
                            }
                        }
                    }
                }
                // The label sits Height / 6 below the bars' start edge, centred along X on the
                // character's span.
                XYZ orignPoint = new XYZ((beginposition + currentPosition) / 2, startPoint.Y - Height / 6 + lineWidth / 2, startPoint.Z);
                DrawVerticalText(doc, currentProcessView, ref elemSet, orignPoint, Height / 3, BarCode);

            }
            catch (Exception)
            { }
            return currentPosition;
        }

        /// <summary>
        /// Creates one bar as a detail line running along -X from startPoint.X - lineWidth / 2 to
        /// startPoint.X - Height + lineWidth / 2, so its length is Height - lineWidth; its drawn
        /// thickness comes from the line style passed in. The bound line and the detail curve are
        /// made in two separate transactions, and the new element is added to elemSet for later
        /// grouping.
        /// </summary>
        public static void DrawHorizontalLine(Document doc, View currentProcessView, ref ElementSet elemSet, XYZ startPoint, double Height, double lineWidth, GraphicsStyle lineGraphicsStyle)
        {
            Transaction trans = new Transaction(doc, "Line");
            trans.Start();
            Line barLine = app.Create.NewLine(new XYZ(startPoint.X - lineWidth / 2, startPoint.Y, startPoint.Z), new XYZ(startPoint.X - Height + lineWidth / 2, startPoint.Y, startPoint.Z), true);
            trans.Commit();
            trans.Dispose();

            trans = new Transaction(doc, "DetailLine");
            trans.Start();
            Autodesk.Revit.DB.DetailLine detailLine = doc.Create.NewDetailCurve(currentProcessView, barLine) as Autodesk.Revit.DB.DetailLine;

            detailLine.LineStyle = lineGraphicsStyle;
            // LineColor belongs to the detail line's category, so setting it to black changes the
            // colour for every element of that category, not only this bar; DrawVerticalLine does
            // not set it.
            detailLine.Category.LineColor = new Autodesk.Revit.DB.Color(0, 0, 0);

            trans.Commit();
            trans.Dispose();

            elemSet.Insert(detailLine);

        }
        /// <summary>
        /// Vertical counterpart: the bar runs up from startPoint.Y + lineWidth / 2 to startPoint.Y
        /// + Height - lineWidth / 2, with the same two transactions and the same grouping set.
        /// </summary>
        public static void DrawVerticalLine(Document doc, View currentProcessView, ref ElementSet elemSet, XYZ startPoint, double Height, double lineWidth, GraphicsStyle lineGraphicsStyle)
        {
            Transaction trans = new Transaction(doc, "Line");
            trans.Start();
            Line barLine = app.Create.NewLine(new XYZ(startPoint.X, startPoint.Y + lineWidth / 2, startPoint.Z), new XYZ(startPoint.X, startPoint.Y + Height - lineWidth / 2, startPoint.Z), true);
            trans.Commit();
            trans.Dispose();

            trans = new Transaction(doc, "DetailLine");
            trans.Start();
            Autodesk.Revit.DB.DetailLine detailLine = doc.Create.NewDetailCurve(currentProcessView, barLine) as Autodesk.Revit.DB.DetailLine;

            detailLine.LineStyle = lineGraphicsStyle;

            trans.Commit();
            trans.Dispose();

            elemSet.Insert(detailLine);

        }
        /// <summary>
        /// 对字符串作转换
        /// </summary>
        /// <param name="str">要转换的字符串</param>
        /// <returns>返回转换后01的字符串</returns>
        public static string ConvertCode39(string str)
        {
            // Maps one character to its 9-character pattern of '0' and '1': the first five mark
            // narrow or wide bars and the last four narrow or wide spaces, as the drawing methods
            // read them. Anything outside 0-9, A-Z, '-', '%', '$' and '*' returns "error",
            // including lowercase letters, spaces and strings longer than one character.
            string bartype = "";     //储存转换结果
            string[] barDefine = new string[]
            {
                "001100100",
                "100010100",
                "010010100",
                "110000100",
                "001010100",
                "101000100",
                "011000100",
                "000110100",
                "100100100",
                "010100100",
                "100010010",
                "010010010",
                "110000010",
                "001010010",
                "101000010",
                "011000010",
                "000110010",
                "100100010",
                "010100010",
                "001100010",
                "100010001",
                "010010001",
                "110000001",
                "001010001",
                "101000001",
                "011000001",
                "000110001",
                "100100001",
                "010100001",
                "001100001",
                "100011000",
                "010011000",
                "110001000",
                "001011000",
                "101001000",
                "011001000",
                "000111000",
                "000000111",
                "000001110",
                "001101000"
            };

            // Table rows: digits 0-9 at their own value, A-Z at 10-35, '-' at 36, '%' at 37, '$'
            // at 38 and the '*' start/stop character at 39.
            switch (str)
            {

                case "*": bartype = barDefine[39]; break;
                case "$": bartype = barDefine[38]; break;
                case "%": bartype = barDefine[37]; break;
                case "-": bartype = barDefine[36]; break;
                case "0":
                case "1":
                case "2":
                case "3":
                case "4":
                case "5":
                case "6":
                case "7":
                case "8":
                case "9":
                    // Convert.ToInt32("7") gives 7, so each digit indexes its own row.
                    bartype = barDefine[Convert.ToInt32(str)];
                    break;


                case "A":
                case "B":
                case "C":
                case "D":
                case "E":
                case "F":
                case "G":
                case "H":
                case "I":
                case "J":
                case "K":
                case "L":
                case "M":
                case "N":
                case "O":
                case "P":
                case "Q":
                case "R":
                case "S":
                case "T":
                case "U":
                case "V":
                case "W":
                case "X":
                case "Y":
                case "Z":
                    char ch = str.ToCharArray()[0];
                    // Letters are offset from 'A' (65): 'C' is 67, so 67 - 65 + 10 = 12, and 'Z'
                    // lands on 35.
                    int index = ch - 65 + 10;
                    bartype = barDefine[index];
                    break;
                default: bartype = "error"; break;
            }
            return bartype;
        }
        /// <summary>
        /// 绘制横向条形码文字
        /// </summary>
        /// <param name="currentProcessView">当前视图</param>
        /// <param name="orignPoint">角点</param>
        /// <param name="Height">高度</param>
        /// <param name="Name">内容</param>
        public static void DrawHorizontalText(Document doc, View currentProcessView, ref ElementSet elemSet, XYZ orignPoint, double Height, string Name)
        {
            //取得方向
            XYZ baseDirection = new XYZ(0.0, 1, 0);
            // Text runs along +Y with its up direction toward -X, so on a horizontal sheet the
            // label reads along the bar sequence, in the same direction the characters advance.
            XYZ upDirection = new XYZ(-1, 0, 0);
            Transaction trans = new Transaction(doc, "Text");
            trans.Start();
            TextNote textn = doc.Create.NewTextNote(currentProcessView, orignPoint, baseDirection, upDirection, 0.0, TextAlignFlags.TEF_ALIGN_LEFT, Name);
            // Width and the type's 文字大小 parameter both get the label height. The size is set on
            // the TextNoteType, which every text note of that type shares, so other notes using
            // the type change size too.
            textn.Width = Height;

            RevitHelper.SetParameterValue(textn.TextNoteType, "文字大小", 0, Height);

            trans.Commit();
            trans.Dispose();

            elemSet.Insert(textn);
        }
        /// <summary>
        /// 绘制纵向条形码文字
        /// </summary>
        /// <param name="currentProcessView">当前视图</param>
        /// <param name="orignPoint">角点</param>
        /// <param name="Height">高度</param>
        /// <param name="Name">内容</param>
        public static void DrawVerticalText(Document doc, View currentProcessView, ref ElementSet elemSet, XYZ orignPoint, double Height, string Name)
        {
            // Standard orientation, text along +X and up along +Y, matching a vertical sheet whose
            // characters advance along X.
            XYZ baseDirection = new XYZ(1, 0, 0);
            XYZ upDirection = new XYZ(0, 1, 0);
            Transaction trans = new Transaction(doc, "Text");
            trans.Start();
            TextNote textn = doc.Create.NewTextNote(currentProcessView, orignPoint, baseDirection, upDirection, 0.0, TextAlignFlags.TEF_ALIGN_LEFT, Name);
            textn.Width = Height;
            RevitHelper.SetParameterValue(textn.TextNoteType, "文字大小", 0, Height);

            trans.Commit();
            trans.Dispose();

            elemSet.Insert(textn);

        }


        /// <summary>
        /// Rebuilds the style list from every GraphicsStyle whose category's parent has the Lines
        /// category's name, that is, the line styles. Returns false with a message if anything
        /// throws, in which case the list may be partly filled.
        /// </summary>
        public static bool GetAllGraphicStyle(Document doc)
        {
            try
            {
                _GraphicsStyleList = new List<GraphicsStyle>();
                Category linesCategory = doc.Settings.Categories[BuiltInCategory.OST_Lines];
                List<Element> resultElements = new List<Element>();
                ElementClassFilter classFilter = new ElementClassFilter(typeof(GraphicsStyle));
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                IList<Element> graphicsStyles = collector.WherePasses(classFilter).ToElements();
                resultElements.AddRange(graphicsStyles);

                GraphicsStyle gs;
                foreach (Element elem in resultElements)
                {
                    gs = elem as GraphicsStyle;

                    if (null != gs && null != gs.GraphicsStyleCategory && null != gs.GraphicsStyleCategory.Parent && gs.GraphicsStyleCategory.Parent.Name == linesCategory.Name)
                    {
                        _GraphicsStyleList.Add(gs);
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("获取所有线样式过程中出错！", ex);
                return false;
            }
        }
        /// <summary>
        /// Returns the first style whose name matches exactly, or null if none does. When
        /// GetAllGraphicStyle has not run, the null list throws inside the try, a message is shown
        /// and null comes back.
        /// </summary>
        public static GraphicsStyle GetGraphicsStyleByName(string name)
        {
            GraphicsStyle gs = null;
            try
            {
                foreach (GraphicsStyle item in _GraphicsStyleList)
                {
                    if (item.Name == name)
                    {
                        gs = item;
                        break;
                    }
                }

            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("获取名称为" + name + "的线样式过程中出错！", ex);
            }

            return gs;
        }

        /// <summary>
        /// Reports whether any element of the sheet lies wholly inside the binding strip and treats
        /// that as an existing barcode. Horizontal sheets use the strip from Min.X across GapLength
        /// at full height, vertical ones the strip GapWidth down from Max.Y; with GapLength 25 and
        /// FactScale 1 the horizontal strip is 25 / _BalanceParameter wide. An exception shows a
        /// message and returns false, so a barcode would then be drawn.
        /// </summary>
        public static bool IsHavedBarCode(Document doc, View currentProcessView, PlottingDrawInfoView pdiv)
        {
            try
            {
                XYZ MaxPoint = null;
                XYZ MinPoint = null;
                if (pdiv.IsHorizontal)
                {
                    MinPoint = pdiv.Min;
                    MaxPoint = new XYZ(pdiv.Min.X + pdiv.GapLength * pdiv.FactScale / _BalanceParameter, pdiv.Max.Y, 0);
                }
                else
                {
                    MinPoint = new XYZ(pdiv.Min.X, pdiv.Max.Y - pdiv.GapWidth * pdiv.FactScale / _BalanceParameter, 0);
                    MaxPoint = pdiv.Max;

                }
                BoundingBoxIsInsideFilter bbiFilter = new BoundingBoxIsInsideFilter(new Outline(MinPoint, MaxPoint));
                FilteredElementCollector collector = new FilteredElementCollector(doc, currentProcessView.Id);
                IList<Element> allelements = collector.WherePasses(bbiFilter).ToElements();
                if (null != allelements && allelements.Count > 0)
                {
                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("查找图中条形码过程中出错！", ex);
                return false;
            }
        }
        #endregion

        #region 归档打印
        /// <summary>
        /// 归档打印图纸
        /// </summary>
        /// <param name="uiApp"></param>
        /// <param name="isAllViewSheet">true=打印所有图纸，false=打印当前图纸。默认值为false</param>
        /// <returns></returns>
        public static bool ArchivePrint(UIApplication uiApp, bool isAllViewSheet = false)
        {
            // Archives the active sheet or every sheet: each one gets a barcode if its strip is
            // empty and is printed to a PDF named by that barcode; the files are then uploaded,
            // their records sent, and the local PDFs deleted. Returns false if generation or
            // upload fails; deletion errors are only reported.
            try
            {
                app = uiApp.Application;
                Document doc = uiApp.ActiveUIDocument.Document;
                List<PlottingDrawInfoView> pdivList = new List<PlottingDrawInfoView>();
                // GenerateArchiveFiles can return true while single sheets fail, so pdivList holds
                // only the sheets that were printed, possibly none; an empty list makes
                // UpPdfFileToServer return false.
                if (!GenerateArchiveFiles(doc, ref pdivList, isAllViewSheet))
                {
                    return false;
                }
                List<PlottingDraw> pdList = new List<PlottingDraw>();
                foreach (PlottingDrawInfoView pdiv in pdivList)
                {
                    pdList.Add(pdiv.PlottingDraw);
                }

                // The printer writes each PDF after SubmitPrint returns, so the upload waits until
                // every file can be opened alone, that is, is written whole (two minutes at most).
                DateTime printDeadline = DateTime.Now.AddMinutes(2);
                // One deadline covers the whole batch, not each file: a slow first file shortens
                // the wait for the rest, and once the deadline passes the upload starts whether or
                // not the files are complete.
                foreach (PlottingDrawInfoView pdiv in pdivList)
                {
                    while (!IsPdfWritten(BaseHelper.RevitAchiveFileSavedPath + pdiv.BarCodeString + ".pdf") && DateTime.Now < printDeadline)
                        Thread.Sleep(200);
                }

                // On upload failure the method returns before the deletion loop, so the PDFs stay
                // in the save folder.
                if (!UpPdfFileToServer(BaseHelper.RevitAchiveFileSavedPath, pdList))
                    return false;
                BaseHelper.ShowInformation("一共完成" + pdivList.Count.ToString() + "张图纸归档");
                try
                {
                    // Files are found again by BarCodeString, the same name PrintPDF gave them.
                    for (int i = 0; i < pdivList.Count; i++)
                    {
                        FileInfo file = new FileInfo(BaseHelper.RevitAchiveFileSavedPath + pdivList[i].BarCodeString + ".pdf");
                        if (file.Exists)
                        {
                            file.Delete();
                        }
                    }
                }
                catch (Exception ex)
                {
                    BaseHelper.ShowMessage("删除归档文件的过程中出错！", ex);
                }
                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("图纸归档打印过程中出错！", ex);
                return false;
            }
        }

        /// <summary>
        /// Opening with FileShare.None succeeds only when no other handle holds the file open. A
        /// file that does not exist yet raises FileNotFoundException, which is an IOException, so
        /// the caller also waits for it to appear; other exceptions, such as
        /// UnauthorizedAccessException, are not caught here.
        /// </summary>
        private static bool IsPdfWritten(string path)
        {
            try
            {
                using (new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.None))
                    return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        /// <summary>
        /// Loads line styles and project information once, then processes the active sheet or every
        /// sheet. A sheet's own failure is reported inside GenerateArchiveFile and does not stop
        /// the loop; false comes back only when initialisation fails or an exception escapes.
        /// </summary>
        public static bool GenerateArchiveFiles(Document doc, ref List<PlottingDrawInfoView> pdivList, bool isAllViewSheet = false)
        {
            try
            {
                List<ViewSheet> ViewSheetList = GetAllViewSheet(doc);
                if (!InitForArchiveFile(doc))
                    return false;
                foreach (ViewSheet vs in ViewSheetList)
                {
                    if (isAllViewSheet)
                    {
                        GenerateArchiveFile(doc, vs, ref pdivList);
                    }
                    else
                    {
                        if (vs.Id == doc.ActiveView.Id)
                        {
                            GenerateArchiveFile(doc, vs, ref pdivList);
                        }
                    }
                }
                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("生成PDF文件过程中出错！", ex);
                return false;
            }

        }

        /// <summary>
        /// Reads the sheet's first title block into a PlottingDrawInfoView, gives it a barcode,
        /// prints it, and adds it to pdivList only when PrintPDF succeeds. An empty strip gets a
        /// new code from the service and fresh bars; an occupied strip reuses the code stored in
        /// the title block's BarCodeString parameter.
        /// </summary>
        public static bool GenerateArchiveFile(Document doc, ViewSheet vs, ref List<PlottingDrawInfoView> pdivList)
        {
            try
            {

                FamilyInstance TKFamilyInstance = GetTKFamilyInstanceOnView(doc, vs);

                if (null != TKFamilyInstance)
                {
                    PlottingDrawInfoView pdiv = GeneratePlottingDrawInfoViewFromTKFamilyInstance(doc, vs, TKFamilyInstance);
                    if (null == pdiv)
                        return false;
                    if (!IsHavedBarCode(doc, vs, pdiv))
                    {
                        // PlottingDraw is built before the service call, which receives it, and
                        // built again after FileName and BarCodeString are set, so the uploaded
                        // record carries the code.
                        pdiv.GeneratePlottingDraw();
                        string barcodestring = ServiceHepler_CAD.MLSService.BarCode_GetBarCode(pdiv.PlottingDraw);
                        // A code that is not exactly 13 characters stops this sheet without a
                        // message; a null result throws and is reported by the catch below.
                        if (barcodestring.Length != 13)
                            return false;
                        pdiv.FileName = barcodestring;
                        pdiv.BarCodeString = barcodestring;
                        pdiv.GeneratePlottingDraw();
                        if (!InsertBarCode(doc, vs, TKFamilyInstance, pdiv))
                            return false;
                    }
                    else
                    {
                        // GetParameterValue returns null when the title block has no BarCodeString
                        // parameter, and the user is then asked to fill it in.
                        object barCodeString = GetParameterValue(TKFamilyInstance, "BarCodeString");
                        if (null == barCodeString)
                        {
                            BaseHelper.ShowInformation("原有条码未能准确识别，请在图签属性中填写!");
                            return false;
                        }
                        pdiv.BarCodeString = barCodeString.ToString();
                        pdiv.GeneratePlottingDraw();
                    }

                    if (PrintPDF(doc, vs, pdiv))
                    {
                        pdivList.Add(pdiv);
                        return true;
                    }
                    else
                    {
                        return false;
                    }
                }
                else
                {
                    BaseHelper.ShowInformation("视图中未检测出示例单位标准图签");
                    return false;
                }



            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("图纸归档打印过程中出错！", ex);
                return false;
            }
        }

        /// <summary>
        /// Runs the loading steps in the order their results are needed: style list, the two style
        /// lookups, project information, then the checks. GetProjectInfo returning false ends the
        /// method before the style checks, with no message when the document simply has no
        /// ProjectInfo element.
        /// </summary>
        private static bool InitForArchiveFile(Document doc)
        {
            try
            {
                if (!GetAllGraphicStyle(doc))
                    return false;
                _ThinLineGraphicsStyle = GetGraphicsStyleByName("条码细线");
                _ThickLineGraphicsStyle = GetGraphicsStyleByName("条码粗线");
                if (!GetProjectInfo(doc))
                    return false;

                if (null == _ThinLineGraphicsStyle)
                {
                    MessageBox.Show("请确认线型中包含名为“条码细线”的线型！");
                    return false;
                }
                else if (null == _ThickLineGraphicsStyle)
                {
                    MessageBox.Show("请确认线型中包含名为“条码粗线”的线型！");
                    return false;
                }
                else if (null == _ProjectInfo)
                {
                    MessageBox.Show("获取项目信息出错！");
                    return false;
                }
                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("归档打印初始化过程中出错！", ex);
                return false;
            }
        }

        /// <summary>
        /// Prints one sheet to a PDF file through the printer named in strPrinter, after
        /// NewPrintSetup has saved paper, orientation and zoom in the current print setting. Any
        /// exception is reported and returns false, so the sheet is left out of the upload.
        /// </summary>
        public static bool PrintPDF(Document doc, ViewSheet vs, PlottingDrawInfoView pdiv)
        {
            try
            {
                PrintManager m_PrintManager = doc.PrintManager;
                string strPrinter = "Adobe PDF";
                if (!IsHavedPrinter(strPrinter))
                {
                    MessageBox.Show("不包含" + strPrinter + "打印机！");
                    return false;
                }
                m_PrintManager.SelectNewPrintDriver(strPrinter);
                if (!NewPrintSetup(doc, m_PrintManager, pdiv, strPrinter))
                    return false;
                m_PrintManager.PrintToFile = true;
                m_PrintManager.Apply();

                // The output path is save folder + barcode + ".pdf"; ArchivePrint's wait and
                // cleanup build the same path to find the file.
                m_PrintManager.PrintToFileName = BaseHelper.RevitAchiveFileSavedPath + pdiv.BarCodeString + ".pdf";
                m_PrintManager.Apply();

                m_PrintManager.CombinedFile = true;
                m_PrintManager.Apply();
                // PrintRange.Current prints the view handed to SubmitPrint, so each call produces
                // one file for one sheet.
                m_PrintManager.PrintRange = PrintRange.Current;
                m_PrintManager.Apply();

                m_PrintManager.PrintOrderReverse = false;
                m_PrintManager.Apply();

                m_PrintManager.SubmitPrint(vs);
                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("图纸打印过程中出错！", ex);
                return false;
            }

        }

        /// <summary>
        /// Matches the name exactly, case included, against the printers installed on the computer;
        /// any exception counts as not installed.
        /// </summary>
        private static bool IsHavedPrinter(string printer)
        {
            try
            {
                //获取计算机中已经安装的打印机
                PrinterSettings.StringCollection collection = PrinterSettings.InstalledPrinters;
                string[] nameArr = new string[collection.Count];
                // Mono leaves StringCollection.CopyTo(string[], int) unimplemented; the ICollection one copies the same.
                ((System.Collections.ICollection)collection).CopyTo(nameArr, 0);
                foreach (string name in nameArr)
                {
                    if (printer == name)
                        return true;
                }
                return false;
            }
            catch (Exception)
            {
                return false;
            }

        }

        /// <summary>
        /// Exact, case-sensitive search of Revit's paper list for the selected driver;
        /// InitPaperSizeForPrint uses it to avoid adding a form that already exists.
        /// </summary>
        public static bool IsHavedPaperSize(PrintManager m_PrintManager, string paper)
        {
            foreach (PaperSize paperSize in m_PrintManager.PaperSizes)
            {
                if (paperSize.Name.Equals(paper))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Returns the printer's paper with the given name after overwriting its Width and Height
        /// with pdiv.Length and pdiv.Width, or a new paper with that name and size when the printer
        /// has none.
        /// </summary>
        private static System.Drawing.Printing.PaperSize GetPaperSizeCustom(PrintDocument pd, string paperName, PlottingDrawInfoView pdiv)
        {
            System.Drawing.Printing.PaperSize targetPaperSize = null;
            foreach (System.Drawing.Printing.PaperSize CurPaperSize in pd.PrinterSettings.PaperSizes)
            {
                if (CurPaperSize.PaperName == paperName)
                {
                    targetPaperSize = CurPaperSize;
                    targetPaperSize.Width = Convert.ToInt32(pdiv.Length);
                    targetPaperSize.Height = Convert.ToInt32(pdiv.Width);
                    return targetPaperSize;
                }
            }
            targetPaperSize = new System.Drawing.Printing.PaperSize("AdobePDFSpecialPaperSize", Convert.ToInt32(pdiv.Length), Convert.ToInt32(pdiv.Width));
            return targetPaperSize;
        }

        /// <summary>
        /// Sets the default paper of a new PrintDocument for the named printer to the size built by
        /// GetPaperSizeCustom.
        /// </summary>
        private static void GetPaperSizeForPrint(string printer, PlottingDrawInfoView pdiv)
        {
            PrintDocument printDocument = new PrintDocument();
            printDocument.PrinterSettings.PrinterName = printer;
            printDocument.PrinterSettings.DefaultPageSettings.PaperSize = GetPaperSizeCustom(printDocument, "AdobePDFSpecialPaperSize", pdiv);
        }

        /// <summary>
        /// Changes the current print setting inside one transaction and saves it; a failure at any
        /// step rolls the transaction back and returns false. The paper form named
        /// pdiv.PrintPaperType is created first when missing, then selected; if the name is still
        /// not in PaperSizes, the paper size stays as it was.
        /// </summary>
        private static bool NewPrintSetup(Document doc, PrintManager m_PrintManager, PlottingDrawInfoView pdiv, string printer)
        {
            Transaction trans = new Transaction(doc, "Print Setup");
            try
            {
                trans.Start();

                IPrintSetting iPrintSetting = m_PrintManager.PrintSetup.CurrentPrintSetting;
                if (!InitPaperSizeForPrint(m_PrintManager, printer, pdiv))
                {
                    trans.RollBack();
                    trans.Dispose();
                    return false;
                }
                foreach (PaperSize paperSize in m_PrintManager.PaperSizes)
                {
                    if (paperSize.Name.Equals(pdiv.PrintPaperType))
                    {
                        iPrintSetting.PrintParameters.PaperSize = paperSize;
                        break;
                    }

                }

                // Horizontal title blocks print in landscape, vertical ones in portrait.
                if (pdiv.IsHorizontal)
                    iPrintSetting.PrintParameters.PageOrientation = PageOrientationType.Landscape;
                else
                    iPrintSetting.PrintParameters.PageOrientation = PageOrientationType.Portrait;

                iPrintSetting.PrintParameters.PaperPlacement = PaperPlacementType.Center;

                iPrintSetting.PrintParameters.HiddenLineViews = HiddenLineViewsType.VectorProcessing;
                // Zoom type Zoom at 100 prints the sheet at full scale on the paper chosen above,
                // centred by the placement setting.
                iPrintSetting.PrintParameters.ZoomType = ZoomType.Zoom;
                iPrintSetting.PrintParameters.Zoom = 100;
                iPrintSetting.PrintParameters.RasterQuality = RasterQualityType.High;
                iPrintSetting.PrintParameters.ColorDepth = ColorDepthType.Color;
                iPrintSetting.PrintParameters.ViewLinksinBlue = false;
                iPrintSetting.PrintParameters.HideScopeBoxes = true;
                iPrintSetting.PrintParameters.HideReforWorkPlanes = true;
                iPrintSetting.PrintParameters.HideCropBoundaries = true;
                iPrintSetting.PrintParameters.HideUnreferencedViewTages = false;

                // If saving the current setting throws, the same values are saved under a new
                // name: the printer name, '_' and the first five characters of a new GUID.
                try
                {
                    m_PrintManager.PrintSetup.Save();
                }
                catch (Exception ex)
                {
                    m_PrintManager.PrintSetup.SaveAs(printer + "_" + Guid.NewGuid().ToString().Substring(0, 5));
                }

                trans.Commit();
                trans.Dispose();
                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("更改打印配置过程中出错！", ex);
                trans.RollBack();
                trans.Dispose();
                return false;
            }

        }

        /// <summary>
        /// Makes sure a paper form named pdiv.PrintPaperType exists, adding a custom one for the
        /// printer when Revit's list lacks it. Each side gets 6 added, and the sides are swapped
        /// for horizontal sheets: a horizontal A3 with Length 420 and Width 297 gives length 303
        /// and width 426; a vertical A4 with Length 210 and Width 297 gives 216 by 303.
        /// </summary>
        private static bool InitPaperSizeForPrint(PrintManager m_PrintManager, string printer, PlottingDrawInfoView pdiv)
        {
            try
            {

                string newPaperSize = pdiv.PrintPaperType;
                float length = 0;
                float width = 0;
                if (pdiv.IsHorizontal)
                {
                    length = Convert.ToSingle(pdiv.Width) + 6;
                    width = Convert.ToSingle(pdiv.Length) + 6;
                }
                else
                {
                    length = Convert.ToSingle(pdiv.Length) + 6;
                    width = Convert.ToSingle(pdiv.Width) + 6;
                }
                if (IsHavedPaperSize(m_PrintManager, newPaperSize))
                    return true;
                // An IntPtr size of 8 means a 64-bit process, so Printer64 is used there and
                // Printer32 otherwise.
                if (8 == System.IntPtr.Size)
                {
                    Printer64.AddCustomPaperSize(printer, newPaperSize, length, width);

                }
                else
                {
                    Printer32.AddCustomPaperSize(printer, newPaperSize, length, width);
                }
                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("生成自定义纸张的过程中出错！", ex);
                return false;
            }

        }

        /// <summary>
        /// Uploads the PDFs from filepath first and sends the records through PlottingDraw_Insert1
        /// only after that succeeds; both must succeed for true. A null or empty list returns false
        /// without a message.
        /// </summary>
        private static bool UpPdfFileToServer(string filepath, List<PlottingDraw> pdvList)
        {
            try
            {
                if (null == pdvList || pdvList.Count < 1)
                    return false;
                //上传pdf文件
                FTPHepler ftph_pdf = new FTPHepler(FTPType.RevitArchiveSite);
                if (!ftph_pdf.UpLoadPdfFile(filepath, pdvList))
                    return false;
                //上传录入数据
                return ServiceHepler_CAD.MLSService.PlottingDraw_Insert1(pdvList);
            }
            catch (Exception ex)
            {

                BaseHelper.ShowMessage("归档打印的图纸上传过程中出错", ex);
                return false;
            }

        }
        #endregion

        #region 标题栏操作
        /// <summary>
        /// Ensures the shared title-block parameters are bound, asks for a family file and
        /// title-block options, and places an instance in the active view. Cancelling the dialog
        /// still returns true; an empty file name returns false.
        /// </summary>
        public static bool CreateTitleBlock(UIApplication uiApp)
        {
            try
            {
                app = uiApp.Application;
                Document doc = uiApp.ActiveUIDocument.Document;
                if (!InitSharedParametersForTitleBlock(doc))
                    return false;
                View currentProcessView = doc.ActiveView;
                if (null == currentProcessView)
                    return false;

                Form_AddTQ dlg = new Form_AddTQ();
                dlg.Text = "添加图签";
                dlg.initView(true);
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    // The dialog's parameters are expected as orientation, paper type and
                    // lengthening multiple, which CreateFamilyInstance checks for exactly three
                    // entries.
                    object[] parameters = dlg.GetParameters();
                    string FullFileName = dlg.FullFileName;
                    if (FullFileName == "")
                        return false;
                    if (!CreateFamilyInstance(doc, currentProcessView, FullFileName, parameters))
                        return false;
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("创建三维图签出错", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Applies the orientation, paper type and multiple chosen in the dialog to the first
        /// family instance in the active view through UpdateTQ. A cancelled dialog returns true
        /// with no change.
        /// </summary>
        public static bool ModifyTitleBlock(UIApplication uiApp)
        {
            try
            {
                app = uiApp.Application;
                Document doc = uiApp.ActiveUIDocument.Document;
                if (!InitSharedParametersForTitleBlock(doc))
                    return false;

                Form_AddTQ dlg = new Form_AddTQ();
                dlg.Text = "修改图签类型";
                dlg.initView(true);
                if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                {
                    object[] parameters = dlg.GetParameters();
                    if (!UpdateTQ(doc, parameters))
                        return false;
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("修改三维图签类型出错", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Shows the title-block information of the active sheet for editing and writes the edited
        /// values back in one transaction.
        /// </summary>
        public static bool ModifyTitleBlockInfo(UIApplication uiApp)
        {
            try
            {
                app = uiApp.Application;
                Document doc = uiApp.ActiveUIDocument.Document;
                if (null == doc.ActiveView)
                    return false;
                // The result is ignored: if no ProjectInfo is found the previous _ProjectInfo
                // stays in use, and when that is null the project fields read as empty strings
                // because GetParameterValue returns null.
                GetProjectInfo(doc);
                // With no title block in the view this is null, and GetTKFamilyInstanceInfo then
                // fails on reading its name, reports the error and returns false.
                FamilyInstance curFamilyInstance = GetTKFamilyInstanceOnView(doc, doc.ActiveView);
                PlottingDrawInfoView pvd = new PlottingDrawInfoView();
                if (!GetTKFamilyInstanceInfo(doc.ActiveView, curFamilyInstance, ref pvd))
                    return false;

                if (null != pvd)
                {
                    Form_TitleInfo frm = new Form_TitleInfo();
                    frm.initView(pvd);
                    if (frm.ShowDialog() == System.Windows.Forms.DialogResult.OK)
                    {
                        pvd = frm.returnView;
                        if (null != pvd)
                        {
                            Transaction trans = new Transaction(doc, "修改图签信息");
                            trans.Start();
                            // The form's isUpdateProjectPar decides whether project-wide
                            // parameters are written too; sheet parameters are written in both
                            // cases.
                            SetTKFamilyInstanceInfo(doc.ActiveView, curFamilyInstance, pvd, frm.isUpdateProjectPar);
                            trans.Commit();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("修改三维修改图签信息出错", ex);
                return false;
            }
            return true;
        }
        #region 其他
        /// <summary>
        /// Loads a family file, takes the symbol whose family name equals the file name without
        /// extension, and creates a sheet from it named 测试图纸. If no family name matches, the last
        /// symbol visited is used.
        /// </summary>
        public static void InsertTQ(Document doc, string FullFileName)
        {
            Transaction trans = new Transaction(doc, "加载族");
            trans.Start();
            doc.LoadFamily(FullFileName);
            trans.Commit();

            FamilySymbol famSymbol = null;


            FilteredElementCollector collector = new FilteredElementCollector(doc);
            ICollection<Element> fss = collector.OfClass(typeof(FamilySymbol)).ToElements();
            foreach (var v in fss)
            {
                famSymbol = v as FamilySymbol;
                if (null != famSymbol && famSymbol.Family.Name == System.IO.Path.GetFileNameWithoutExtension(FullFileName))
                    break;
            }
            Transaction trans2 = new Transaction(doc, "创建viewSheet");
            trans.Start();
            ViewSheet vs = doc.Create.NewViewSheet(famSymbol);
            vs.Name = "测试图纸";
            trans.Commit();
        }
        #endregion

        /// <summary>
        /// Takes the first family instance owned by the active view, whatever its category, and
        /// changes its size parameters inside one transaction, rolling back if
        /// UpdateInstanceTQParameters fails. A view without family instances shows a message; a
        /// parameters array that is null or not three long returns false silently.
        /// </summary>
        public static bool UpdateTQ(Document doc, object[] parameters)
        {
            try
            {
                View currentProcessView = doc.ActiveView;
                if (null == currentProcessView)
                    return false;
                FilteredElementCollector collector = new FilteredElementCollector(doc, currentProcessView.Id)
                                          .OfClass(typeof(FamilyInstance))
                                          .WhereElementIsNotElementType();
                List<FamilyInstance> fItems = new List<FamilyInstance>();
                foreach (Element elem in collector.ToElements())
                {
                    FamilyInstance fItem = elem as FamilyInstance;
                    if (null != fItem)
                    {
                        fItems.Add(fItem);
                    }
                }
                if (fItems.Count < 1)
                {
                    MessageBox.Show("没找到族");
                    return false;
                }
                FamilyInstance curFamily = fItems[0];

                if (null == parameters || parameters.Length != 3)
                {
                    return false;
                }

                bool IsHoriziontal = Convert.ToBoolean(parameters[0]);
                string TKType = parameters[1].ToString();
                double Muliple = Convert.ToDouble(parameters[2]);

                Transaction trans = new Transaction(doc, "修改参数");
                trans.Start();

                if (!UpdateInstanceTQParameters(curFamily, IsHoriziontal, TKType, Muliple))
                {
                    trans.RollBack();
                    return false;
                }

                trans.Commit();
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("修改图签类型出错", ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Writes orientation, sheet sides and the three gaps into a title-block instance, each
        /// size divided by _BalanceParameter. The binding gap is 25 and the others 10, narrowed to
        /// 5 for A3 and A4; the long side is multiplied by 1 + Muliple, so a horizontal A1 with
        /// Muliple 0.25 gets Length 841 * 1.25 = 1051.25. An unknown TKType sets only orientation
        /// and gaps. A missing parameter throws, is reported and returns false; the caller must
        /// have a transaction open.
        /// </summary>
        public static bool UpdateInstanceTQParameters(FamilyInstance curFamily, bool IsHoriziontal, string TKType, double Muliple)
        {
            try
            {
                Parameter isHorizontalParam = curFamily.get_Parameter("IsHorizontal");
                Parameter lengthParam = curFamily.get_Parameter("Length");
                Parameter widthParam = curFamily.get_Parameter("Width");
                Parameter gapWidthParam = curFamily.get_Parameter("GapWidth");
                Parameter gapLengthParam = curFamily.get_Parameter("GapLength");
                Parameter gapBottomRightParam = curFamily.get_Parameter("GapBottomRight");

                if (IsHoriziontal)
                {
                    // IsHorizontal is stored as 1 or 0;
                    // GeneratePlottingDrawInfoViewFromTKFamilyInstance reads it back with
                    // Convert.ToBoolean.
                    isHorizontalParam.Set(1);
                    gapLengthParam.Set(25 / _BalanceParameter);
                    gapWidthParam.Set(10 / _BalanceParameter);
                    gapBottomRightParam.Set(10 / _BalanceParameter);
                    switch (TKType)
                    {
                        case "A0":
                            lengthParam.Set(1189 / _BalanceParameter * (1 + Muliple));
                            widthParam.Set(841 / _BalanceParameter);
                            break;
                        case "A1":
                            lengthParam.Set(841 / _BalanceParameter * (1 + Muliple));
                            widthParam.Set(594 / _BalanceParameter);
                            break;
                        case "A2":
                            lengthParam.Set(594 / _BalanceParameter * (1 + Muliple));
                            widthParam.Set(420 / _BalanceParameter);
                            break;
                        case "A3":
                            gapWidthParam.Set(5 / _BalanceParameter);
                            gapBottomRightParam.Set(5 / _BalanceParameter);
                            lengthParam.Set(420 / _BalanceParameter * (1 + Muliple));
                            widthParam.Set(297 / _BalanceParameter);
                            break;
                        case "A4":
                            gapWidthParam.Set(5 / _BalanceParameter);
                            gapBottomRightParam.Set(5 / _BalanceParameter);
                            lengthParam.Set(297 / _BalanceParameter * (1 + Muliple));
                            widthParam.Set(210 / _BalanceParameter);

                            break;
                        default: break;
                    }
                }
                else
                {
                    // For vertical sheets the 25 binding gap moves to GapWidth. That is how the
                    // reader tells orientation from the gaps. The lengthening goes on the long
                    // side, now Width, as the reader expects.
                    isHorizontalParam.Set(0);
                    gapLengthParam.Set(10 / _BalanceParameter);
                    gapWidthParam.Set(25 / _BalanceParameter);
                    gapBottomRightParam.Set(10 / _BalanceParameter);
                    switch (TKType)
                    {
                        case "A0":
                            lengthParam.Set(841 / _BalanceParameter);
                            widthParam.Set(1189 / _BalanceParameter * (1 + Muliple));

                            break;
                        case "A1":
                            lengthParam.Set(594 / _BalanceParameter);
                            widthParam.Set(841 / _BalanceParameter * (1 + Muliple));

                            break;
                        case "A2":
                            lengthParam.Set(420 / _BalanceParameter);
                            widthParam.Set(594 / _BalanceParameter * (1 + Muliple));
                            break;
                        case "A3":
                            gapBottomRightParam.Set(5 / _BalanceParameter);
                            gapLengthParam.Set(5 / _BalanceParameter);
                            lengthParam.Set(297 / _BalanceParameter);
                            widthParam.Set(420 / _BalanceParameter * (1 + Muliple));
                            break;
                        case "A4":
                            gapLengthParam.Set(5 / _BalanceParameter);
                            gapBottomRightParam.Set(5 / _BalanceParameter);
                            lengthParam.Set(210 / _BalanceParameter);
                            widthParam.Set(297 / _BalanceParameter * (1 + Muliple));
                            break;
                        default: break;
                    }
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("设定图签大小出错", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Loads the chosen family, places an instance of it at the origin of the view and sets its
        /// size parameters, each step in its own transaction. The result of
        /// UpdateInstanceTQParameters is not used, so the last transaction commits and true is
        /// returned even if the sizes could not be set.
        /// </summary>
        public static bool CreateFamilyInstance(Document doc, View view, string FullFileName, object[] parameters)
        {
            try
            {
                if (null == parameters || parameters.Length != 3)
                {
                    return false;
                }

                bool IsHoriziontal = Convert.ToBoolean(parameters[0]);
                string TKType = parameters[1].ToString();
                double Muliple = Convert.ToDouble(parameters[2]);
                Transaction trans = new Transaction(doc, "加载族");
                trans.Start();
                doc.LoadFamily(FullFileName);
                trans.Commit();
                string familyName = System.IO.Path.GetFileNameWithoutExtension(FullFileName);
                FamilySymbol famSymbol = null;


                FilteredElementCollector collector = new FilteredElementCollector(doc);
                ICollection<Element> fss = collector.OfClass(typeof(FamilySymbol)).ToElements();
                // The symbol is matched by its family's name, which is the file name without its
                // extension; the type name may differ. If nothing matches, famSymbol holds the
                // last symbol visited.
                foreach (var v in fss)
                {
                    famSymbol = v as FamilySymbol;
                    if (null != famSymbol && famSymbol.Family.Name == familyName)
                        break;
                }
                // famSymbol is null here only when the document has no family symbols at all.
                if (null == famSymbol)
                    return false;
                //创建族实例
                XYZ point1 = new XYZ(0, 0, 0);
                Transaction trans3 = new Transaction(doc, "创建族实例");
                trans3.Start();
                FamilyInstance newInstance = doc.Create.NewFamilyInstance(point1, famSymbol, view);
                trans3.Commit();

                Transaction trans4 = new Transaction(doc, "修改参数");
                trans4.Start();
                UpdateInstanceTQParameters(newInstance, IsHoriziontal, TKType, Muliple);
                trans4.Commit();
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("创建族实例并修改实例出错", ex);
                return false;
            }
            return true;
        }
        /// <summary>
        /// Returns the first element of the title-block category owned by the view, cast to
        /// FamilyInstance, or null when there is none or when the search throws, in which case the
        /// error is shown.
        /// </summary>
        public static FamilyInstance GetTKFamilyInstanceOnView(Document doc, View currentProcessView)
        {
            try
            {
                ElementCategoryFilter filter = new ElementCategoryFilter(BuiltInCategory.OST_TitleBlocks);
                FilteredElementCollector collector = new FilteredElementCollector(doc, currentProcessView.Id);
                IList<Element> elements = collector.WherePasses(filter).ToElements();
                if (null != elements && elements.Count > 0)
                {
                    return elements[0] as FamilyInstance;
                }
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("获取指定视图中标题栏族实例的过程中出错！", ex);

            }
            return null;
        }

        /// <summary>
        /// Turns a title-block instance into the size, paper, barcode-position and text data that
        /// drawing, printing and upload use. Sizes are read from the instance's parameters and
        /// scaled back to integers, orientation and paper type are worked out from them, and sheet
        /// and project fields are filled by GetTKFamilyInstanceInfo. Returns null, after a message,
        /// for gaps matching neither layout or on any error.
        /// </summary>
        public static PlottingDrawInfoView GeneratePlottingDrawInfoViewFromTKFamilyInstance(Document doc, View currentProcessView, FamilyInstance TKFamilyInstance)
        {
            try
            {
                PlottingDrawInfoView pdiv = new PlottingDrawInfoView();
                // The bounding box is taken in the sheet view, so Min and Max are sheet
                // coordinates from which the barcode strip and position are measured.
                BoundingBoxXYZ bbx = TKFamilyInstance.get_BoundingBox(currentProcessView);
                pdiv.Min = bbx.Min;
                pdiv.Max = bbx.Max;
                pdiv.FactScale = 1;
                pdiv.Length = Convert.ToInt32(Convert.ToDouble(GetParameterValue(TKFamilyInstance, "Length")) * _BalanceParameter);
                pdiv.Width = Convert.ToInt32(Convert.ToDouble(GetParameterValue(TKFamilyInstance, "Width")) * _BalanceParameter);
                pdiv.GapLength = Convert.ToInt32(Convert.ToDouble(GetParameterValue(TKFamilyInstance, "GapLength")) * _BalanceParameter);
                pdiv.GapWidth = Convert.ToInt32(Convert.ToDouble(GetParameterValue(TKFamilyInstance, "GapWidth")) * _BalanceParameter);
                pdiv.GapBottomRight = Convert.ToInt32(Convert.ToDouble(GetParameterValue(TKFamilyInstance, "GapBottomRight")) * _BalanceParameter);
                pdiv.IsHorizontal = Convert.ToBoolean(GetParameterValue(TKFamilyInstance, "IsHorizontal"));
                double bigLen = 0;
                double smallLen = 0;
                // The side with the 25 binding gap identifies the layout: GapLength 25 makes
                // Length the long side, GapWidth 25 makes Width the long side. Any other gap
                // values are reported and rejected.
                if (pdiv.GapLength == 25)
                {
                    bigLen = pdiv.Length;
                    smallLen = pdiv.Width;
                }
                else if (pdiv.GapWidth == 25)
                {
                    bigLen = pdiv.Width;
                    smallLen = pdiv.Length;
                }
                else
                {
                    BaseHelper.ShowInformation("使用了不符合示例单位标准的图签！");
                    return null;
                }
                double muti = 0;
                // The short side picks the paper type and the long side gives the lengthening
                // ratio: a short side of 594 with a long side of 1051 is A1 with muti = 1051 / 841
                // - 1 ≈ 0.2497. An unknown short side is treated as A0.
                if (smallLen == 841)
                {
                    pdiv.TKType = "A0";
                    muti = bigLen / 1189 - 1;
                }
                else if (smallLen == 594)
                {
                    pdiv.TKType = "A1";
                    muti = bigLen / 841 - 1;
                }
                else if (smallLen == 420)
                {
                    pdiv.TKType = "A2";
                    muti = bigLen / 594 - 1;
                }
                else if (smallLen == 297 || smallLen == 210)
                {
                    if (smallLen == 210)
                    {
                        pdiv.TKType = "A4";
                        muti = bigLen / 297 - 1;
                    }
                    else
                    {
                        pdiv.TKType = "A3";
                        muti = bigLen / 420 - 1;
                    }
                }
                else
                {
                    pdiv.TKType = "A0";
                    muti = bigLen / 1189 - 1;
                }

                // Rounds muti up to eighths with a 0.005 tolerance: the search stops at the first
                // i + j / 8 + 0.005 that reaches muti. For 0.2497, j = 0 gives 0.005 and j = 1
                // gives 0.13, both too small, and j = 2 gives 0.255, so i = 0, j = 2 and i * 8 + j
                // = 2. If muti exceeds 9.88 neither loop breaks, leaving i = 10 and j = 8, which
                // gives 88.
                int i = 0;
                int j = 0;
                for (i = 0; i < 10; i++)
                {
                    for (j = 0; j < 8; j++)
                    {
                        double des = (i + j * 0.125 + 0.005);
                        if (muti <= des)
                        {
                            break;
                        }
                    }
                    if (j < 8)
                    {
                        break;
                    }
                }

                // The paper name is PDF_ plus the type, with _n_8 for n eighths of lengthening: 2
                // eighths on A1 gives PDF_A1_2_8, none gives PDF_A1. InitPaperSizeForPrint creates
                // a form with this name.
                pdiv.PrintPaperType = "PDF_" + pdiv.TKType;
                if (i != 0 || j != 0)
                {
                    pdiv.PrintPaperType += "_" + (i * 8 + j).ToString() + "_8";
                }

                // Bars are 0.54 of the binding gap high and placed 0.64 of the gap in:
                // horizontally at X = Min.X + 0.64 GapLength and Y = Min.Y + GapWidth; vertically
                // at X = Min.X + GapLength and Y = Max.Y - 0.64 GapWidth. With a 25 gap that is
                // 13.5 high and 16 in, all divided by _BalanceParameter.
                if (pdiv.IsHorizontal)
                {
                    pdiv.BarCodeHeight = pdiv.GapLength * 0.54 * pdiv.FactScale / _BalanceParameter;
                    pdiv.BarCodePosition = new XYZ(pdiv.Min.X + pdiv.GapLength * 0.64 * pdiv.FactScale / _BalanceParameter, pdiv.Min.Y + pdiv.GapWidth * pdiv.FactScale / _BalanceParameter, 0);
                }
                else
                {
                    pdiv.BarCodeHeight = pdiv.GapWidth * 0.54 * pdiv.FactScale / _BalanceParameter;
                    pdiv.BarCodePosition = new XYZ(pdiv.Min.X + pdiv.GapLength * pdiv.FactScale / _BalanceParameter, pdiv.Max.Y - pdiv.GapWidth * 0.64 * pdiv.FactScale / _BalanceParameter, 0);

                }
                // Fails when the view is not a sheet; the project fields come from _ProjectInfo as
                // last loaded.
                if (!GetTKFamilyInstanceInfo(currentProcessView, TKFamilyInstance, ref pdiv))
                    return null;

                return pdiv;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("识别图签过程中出错", ex);
                return null;
            }

        }

        /// <summary>
        /// Fills the text fields of pdiv: project-wide values from _ProjectInfo and sheet values
        /// from the ViewSheet's own parameters. A missing value becomes an empty string, except 比例,
        /// which defaults to "1:1". Returns false without a message when the view is not a sheet,
        /// and false with a message when anything throws.
        /// </summary>
        public static bool GetTKFamilyInstanceInfo(View currentProcessView, FamilyInstance TKFamilyInstance, ref PlottingDrawInfoView pdiv)
        {
            try
            {
                object result = null;
                ViewSheet vs = currentProcessView as ViewSheet;
                if (null == vs)
                    return false;

                result = GetParameterValue(_ProjectInfo, "项目名称");
                pdiv.ProjectName = null == result ? "" : result.ToString();
                result = GetParameterValue(_ProjectInfo, "建设单位");
                pdiv.ConstructionName = null == result ? "" : result.ToString();
                result = GetParameterValue(_ProjectInfo, "阶段");
                pdiv.Phase = null == result ? "" : result.ToString();
                result = GetParameterValue(_ProjectInfo, "合同号");
                pdiv.ContractNumber = null == result ? "" : result.ToString();
                result = GetParameterValue(_ProjectInfo, "签订日期");
                pdiv.SignDate = null == result ? "" : result.ToString();


                result = GetParameterValue(vs, "图号");
                pdiv.DrawNumber = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "图名");
                pdiv.DrawName = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "设计日期");
                pdiv.DesignDate = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "专业");
                pdiv.DesignSpeciality = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "设计");
                pdiv.DesignUser = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "比例");
                pdiv.Proportion = null == result ? "1:1" : result.ToString();
                // Horizontal sheets report Length as DrawWidth and Width as DrawHeight; vertical
                // sheets swap them, so a vertical A1 with Length 594 and Width 841 gets DrawWidth
                // 841.
                pdiv.DrawWidth = pdiv.IsHorizontal ? Convert.ToDecimal(pdiv.Length) : Convert.ToDecimal(pdiv.Width);
                pdiv.DrawHeight = pdiv.IsHorizontal ? Convert.ToDecimal(pdiv.Width) : Convert.ToDecimal(pdiv.Length);
                result = GetParameterValue(vs, "制图");
                pdiv.ZhiTu = null == result ? "" : result.ToString();
                result = GetParameterValue(_ProjectInfo, "项目主管");
                pdiv.XMZG = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "专业负责人");
                pdiv.ZYFZR = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "项目负责人");
                pdiv.XMFZR = null == result ? "" : result.ToString();
                result = GetParameterValue(_ProjectInfo, "项目总负责人");
                pdiv.XMZFZR = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "技术总负责人");
                pdiv.JSZFZR = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "校对");
                pdiv.JiaoDui = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "审核");
                pdiv.ShenHe = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "审定");
                pdiv.ShenDing = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "总共张次");
                pdiv.SumPageNum = null == result ? "" : result.ToString();
                result = GetParameterValue(vs, "顺序张次");
                pdiv.IndexPageNum = null == result ? "" : result.ToString();

                // Creation time, the V3.0 version text and the print type, taken from the
                // title-block instance's name, are set on every read.
                pdiv.CreationDate = DateTime.Now;
                pdiv.Version = "V3.0";
                pdiv.PrintType = TKFamilyInstance.Name;

                return true;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("提取图签信息过程中出错！", ex);
                return false;
            }
        }

        /// <summary>
        /// Writes pdiv's text fields back as strings, the project-wide ones only when
        /// isUpdateProjectPar is true. Project values are written before the sheet check, so a
        /// non-sheet view can still have them changed while the method returns false. Each
        /// SetParameterValue result is ignored, so a missing parameter is skipped silently; the
        /// caller's transaction must be open.
        /// </summary>
        public static bool SetTKFamilyInstanceInfo(View currentProcessView, FamilyInstance TKFamilyInstance, PlottingDrawInfoView pdiv, bool isUpdateProjectPar)
        {
            try
            {
                if (isUpdateProjectPar)
                {
                    SetParameterValue(_ProjectInfo, "项目名称", 3, pdiv.ProjectName);
                    SetParameterValue(_ProjectInfo, "项目主管", 3, pdiv.XMZG);
                    SetParameterValue(_ProjectInfo, "项目总负责人", 3, pdiv.XMZFZR);
                    SetParameterValue(_ProjectInfo, "建设单位", 3, pdiv.ConstructionName);
                    SetParameterValue(_ProjectInfo, "阶段", 3, pdiv.Phase);
                    SetParameterValue(_ProjectInfo, "合同号", 3, pdiv.ContractNumber);
                    SetParameterValue(_ProjectInfo, "签订日期", 3, pdiv.SignDate);
                }
                ViewSheet vs = currentProcessView as ViewSheet;
                if (null == vs)
                    return false;
                SetParameterValue(vs, "图号", 3, pdiv.DrawNumber);
                SetParameterValue(vs, "图名", 3, pdiv.DrawName);
                SetParameterValue(vs, "设计", 3, pdiv.DesignUser);
                SetParameterValue(vs, "制图", 3, pdiv.ZhiTu);
                SetParameterValue(vs, "比例", 3, pdiv.Proportion);
                SetParameterValue(vs, "设计日期", 3, pdiv.DesignDate);
                SetParameterValue(vs, "专业", 3, pdiv.DesignSpeciality);
                SetParameterValue(vs, "专业负责人", 3, pdiv.ZYFZR);
                SetParameterValue(vs, "总共张次", 3, pdiv.SumPageNum);
                SetParameterValue(vs, "顺序张次", 3, pdiv.IndexPageNum);
                SetParameterValue(vs, "校对", 3, pdiv.JiaoDui);
                SetParameterValue(vs, "审核", 3, pdiv.ShenHe);
                SetParameterValue(vs, "审定", 3, pdiv.ShenDing);
                SetParameterValue(vs, "项目负责人", 3, pdiv.XMFZR);
                SetParameterValue(vs, "技术总负责人", 3, pdiv.JSZFZR);
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("设置三维图签信息出错", ex);
                return false;
            }
            return true;
        }

        /// <summary>
        /// Project information element cached by GetProjectInfo and used for reading, writing and
        /// shared-parameter setup; it keeps the last element found until GetProjectInfo finds a new
        /// one.
        /// </summary>
        private static ProjectInfo _ProjectInfo = null;             //项目信息
        /// <summary>
        /// Stores the first ProjectInfo element of the document; returns false without touching the
        /// cache when none exists, and reports exceptions.
        /// </summary>
        public static bool GetProjectInfo(Document doc)
        {
            try
            {
                ElementClassFilter classFilter = new ElementClassFilter(typeof(ProjectInfo));
                FilteredElementCollector collector = new FilteredElementCollector(doc);
                IList<Element> projectInfos = collector.WherePasses(classFilter).ToElements();
                if (null != projectInfos && projectInfos.Count > 0)
                {
                    _ProjectInfo = projectInfos[0] as ProjectInfo;
                    return true;
                }
                return false;
            }
            catch (Exception ex)
            {
                BaseHelper.ShowMessage("获取项目信息过程中出错！", ex);
                return false;
            }

        }
        /// <summary>
        /// Binds the shared title-block parameters when the project information lacks 项目总负责人, which
        /// is taken as the sign that none are bound yet. The file is TitleBlockParameters.txt
        /// beside the assembly; group OutputProjectParameters is bound to Project Information and
        /// OutputDrawingParameters to Sheets, all as instance parameters in one transaction. A
        /// missing group or definition throws and rolls the whole binding back.
        /// </summary>
        public static bool InitSharedParametersForTitleBlock(Document doc)
        {
            if (!GetProjectInfo(doc))
                return false;
            Parameter param = _ProjectInfo.get_Parameter("项目总负责人");
            if (null == param)
            {
                Transaction trans = new Transaction(doc, "InitSharedParametersForTitleBlock");
                try
                {
                    trans.Start();
                    string sharedParametersFilename = BaseHelper.GetAssemblyPath() + "\\TitleBlockParameters.txt";
                    FileInfo curFileInfo = new FileInfo(sharedParametersFilename);
                    if (!curFileInfo.Exists)
                    {
                        BaseHelper.ShowInformation("名称为TitleBlockParameters.txt的共享参数文件不存在");
                        trans.RollBack();
                        trans.Dispose();
                        return false;
                    }
                    // Setting SharedParametersFilename changes the shared parameter file for the
                    // whole application, and it is not restored afterwards; app must already hold
                    // the Application.
                    app.SharedParametersFilename = sharedParametersFilename;
                    DefinitionFile curDefinitionFile = app.OpenSharedParameterFile();

                    CategorySet categories = app.Create.NewCategorySet();

                    Category category = doc.Settings.Categories[BuiltInCategory.OST_ProjectInformation];

                    categories.Insert(category);

                    InstanceBinding instanceBinding = app.Create.NewInstanceBinding(categories);


                    DefinitionGroup defGroup = null;
                    defGroup = curDefinitionFile.Groups["OutputProjectParameters"];
                    Definition definition = null;
                    definition = defGroup.Definitions["阶段"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["合同号"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["签订日期"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["项目主管"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["项目总负责人"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["建设单位"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);



                    // A new category set and binding are made for sheets, so the drawing
                    // parameters attach to sheets and not to the project information.
                    categories = app.Create.NewCategorySet();
                    category = doc.Settings.Categories[BuiltInCategory.OST_Sheets];
                    categories.Insert(category);
                    instanceBinding = app.Create.NewInstanceBinding(categories);
                    defGroup = curDefinitionFile.Groups["OutputDrawingParameters"];
                    definition = defGroup.Definitions["图号"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["图名"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["设计"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["制图"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["比例"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["设计日期"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["专业"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["专业负责人"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["总共张次"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["顺序张次"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["校对"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["审核"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["审定"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["项目负责人"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);
                    definition = defGroup.Definitions["技术总负责人"];
                    doc.ParameterBindings.Insert(definition, instanceBinding);

                    trans.Commit();
                    trans.Dispose();
                }
                catch (Exception ex)
                {
                    BaseHelper.ShowMessage("设置共享参数过程中出错！", ex);
                    trans.RollBack();
                    trans.Dispose();
                    return false;
                }
            }
            // Also returns true with no changes when the marker parameter already exists, whether
            // or not the other parameters are bound.
            return true;
        }


        #endregion
    }
}
