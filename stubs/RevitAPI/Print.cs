// Stands in for Revit's printing (Autodesk.Revit.DB: PrintManager, PrintSetup, IPrintSetting, PrintSetting,
// InSessionPrintSetting, PrintParameters, PaperSize, PaperSizeSet and their enums). The "printer" writes a one-page
// PDF itself: the page has the chosen paper's size and orientation and names the sheet; the drawing is not rendered.
// As a spooled print, the file is written after SubmitPrint returns (PrintDelay later).
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Reflection;
    using System.Text;
    using System.Xml.Linq;

    public enum PrintRange
    {
        Current,
        Visible,
        Select,
    }

    public enum PageOrientationType
    {
        Portrait,
        Landscape,
    }

    public enum PaperPlacementType
    {
        Center,
        LowerLeft,
        Margins,
    }

    public enum HiddenLineViewsType
    {
        VectorProcessing,
        RasterProcessing,
    }

    public enum ZoomType
    {
        FitToPage,
        Zoom,
    }

    public enum RasterQualityType
    {
        Low,
        Medium,
        High,
        Presentation,
    }

    public enum ColorDepthType
    {
        BlackLine,
        GrayScale,
        Color,
    }

    /// <summary>
    /// A paper of the selected printer; its two sides are in millimetres.
    /// </summary>
    public class PaperSize
    {
        internal PaperSize(string name, double side1, double side2)
        {
            this.Name = name;
            this.Side1 = side1;
            this.Side2 = side2;
        }

        public string Name { get; private set; }

        internal double Side1 { get; private set; }

        internal double Side2 { get; private set; }
    }

    /// <summary>
    /// The papers of the selected printer.
    /// </summary>
    public class PaperSizeSet : IEnumerable
    {
        internal readonly List<PaperSize> Items = new List<PaperSize>();

        public int Size
        {
            get { return this.Items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }
    }

    /// <summary>
    /// How to print.
    /// </summary>
    public class PrintParameters
    {
        public PrintParameters()
        {
            this.PageOrientation = PageOrientationType.Portrait;
            this.PaperPlacement = PaperPlacementType.Center;
            this.HiddenLineViews = HiddenLineViewsType.VectorProcessing;
            this.ZoomType = ZoomType.Zoom;
            this.Zoom = 100;
            this.RasterQuality = RasterQualityType.High;
            this.ColorDepth = ColorDepthType.Color;
        }

        public PaperSize PaperSize { get; set; }

        public PageOrientationType PageOrientation { get; set; }

        public PaperPlacementType PaperPlacement { get; set; }

        public HiddenLineViewsType HiddenLineViews { get; set; }

        public ZoomType ZoomType { get; set; }

        public int Zoom { get; set; }

        public RasterQualityType RasterQuality { get; set; }

        public ColorDepthType ColorDepth { get; set; }

        public bool ViewLinksinBlue { get; set; }

        public bool HideScopeBoxes { get; set; }

        public bool HideReforWorkPlanes { get; set; }

        public bool HideCropBoundaries { get; set; }

        public bool HideUnreferencedViewTages { get; set; }

        internal PrintParameters Clone()
        {
            return (PrintParameters)this.MemberwiseClone();
        }

        /// <summary>
        /// Every setting as an attribute: Paper and PaperSides (mm) for the paper, the others by property name.
        /// </summary>
        internal void Write(XElement node)
        {
            if (null != this.PaperSize)
            {
                node.Add(new XAttribute("Paper", this.PaperSize.Name),
                    new XAttribute("PaperSides", DocumentFile.NumberText(this.PaperSize.Side1) + "," + DocumentFile.NumberText(this.PaperSize.Side2)));
            }
            foreach (PropertyInfo property in typeof(PrintParameters).GetProperties())
            {
                if (property.PropertyType != typeof(PaperSize))
                    node.Add(new XAttribute(property.Name, Convert.ToString(property.GetValue(this, null), CultureInfo.InvariantCulture)));
            }
        }

        internal void Read(XElement node)
        {
            this.PaperSize = null;
            XAttribute paper = node.Attribute("Paper");
            XAttribute sides = node.Attribute("PaperSides");
            if (null != paper && null != sides)
            {
                string[] parts = sides.Value.Split(',');
                this.PaperSize = new PaperSize(paper.Value, double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture));
            }
            foreach (PropertyInfo property in typeof(PrintParameters).GetProperties())
            {
                XAttribute a = node.Attribute(property.Name);
                if (null == a || property.PropertyType == typeof(PaperSize))
                    continue;
                object value = property.PropertyType.IsEnum
                    ? Enum.Parse(property.PropertyType, a.Value)
                    : Convert.ChangeType(a.Value, property.PropertyType, CultureInfo.InvariantCulture);
                property.SetValue(this, value, null);
            }
        }
    }

    public interface IPrintSetting
    {
        string Name { get; }

        PrintParameters PrintParameters { get; }
    }

    /// <summary>
    /// The unsaved setting of the session.
    /// </summary>
    public class InSessionPrintSetting : IPrintSetting
    {
        internal InSessionPrintSetting()
        {
            this.PrintParameters = new PrintParameters();
        }

        public string Name
        {
            get { return "<在任务中>"; }
        }

        public PrintParameters PrintParameters { get; private set; }
    }

    /// <summary>
    /// A print setting saved in the document.
    /// </summary>
    public class PrintSetting : Element, IPrintSetting
    {
        internal PrintSetting()
        {
            this.PrintParameters = new PrintParameters();
        }

        public PrintParameters PrintParameters { get; internal set; }
    }

    /// <summary>
    /// The current print setting; Save keeps a saved one, SaveAs stores the current one under a new name.
    /// </summary>
    public class PrintSetup
    {
        private readonly Document document;
        private readonly InSessionPrintSetting inSession = new InSessionPrintSetting();
        private ElementId currentId;

        internal PrintSetup(Document document)
        {
            this.document = document;
        }

        public IPrintSetting CurrentPrintSetting
        {
            get
            {
                PrintSetting saved = null == this.currentId ? null : this.document.GetElement(this.currentId) as PrintSetting;
                return (IPrintSetting)saved ?? this.inSession;
            }

            set
            {
                PrintSetting saved = value as PrintSetting;
                this.currentId = null == saved ? null : saved.Id;
            }
        }

        /// <summary>
        /// Throws for the unsaved in-session setting, as in Revit.
        /// </summary>
        public bool Save()
        {
            if (!(this.CurrentPrintSetting is PrintSetting))
                throw new InvalidOperationException("the in-session print setting cannot be saved; use SaveAs");
            return true;
        }

        public bool SaveAs(string newName)
        {
            // The new setting is added with no transaction open, unlike Revit, which throws when
            // this element is made outside a transaction.
            if (string.IsNullOrEmpty(newName))
                throw new Autodesk.Revit.Exceptions.ArgumentException("the name is empty");
            foreach (Element element in this.document.AllElements())
            {
                if (element is PrintSetting && element.Name == newName)
                    throw new Autodesk.Revit.Exceptions.ArgumentException("a print setting named " + newName + " exists already");
            }
            PrintSetting setting = new PrintSetting();
            setting.SetName(newName);
            setting.PrintParameters = this.CurrentPrintSetting.PrintParameters.Clone();
            this.document.AddElement(setting);
            this.currentId = setting.Id;
            return true;
        }
    }

    /// <summary>
    /// Prints views of the document to the selected printer: a PDF file when PrintToFile is set.
    /// </summary>
    public class PrintManager
    {
        private readonly Document document;

        internal PrintManager(Document document)
        {
            this.document = document;
            this.PrinterName = "Adobe PDF";
            this.PrintSetup = new PrintSetup(document);
            this.PrintRange = PrintRange.Current;
        }

        public string PrinterName { get; private set; }

        public PrintSetup PrintSetup { get; private set; }

        public bool PrintToFile { get; set; }

        public string PrintToFileName { get; set; }

        public bool CombinedFile { get; set; }

        public PrintRange PrintRange { get; set; }

        public bool PrintOrderReverse { get; set; }

        /// <summary>
        /// The printer's standard papers and the custom ones added for it through Printer32/Printer64.
        /// </summary>
        public PaperSizeSet PaperSizes
        {
            get
            {
                // The list is the same six papers plus custom ones whatever printer is selected,
                // unlike Revit, which lists the papers that the selected printer's driver offers.
                PaperSizeSet set = new PaperSizeSet();
                set.Items.Add(new PaperSize("A0", 841, 1189));
                set.Items.Add(new PaperSize("A1", 594, 841));
                set.Items.Add(new PaperSize("A2", 420, 594));
                set.Items.Add(new PaperSize("A3", 297, 420));
                set.Items.Add(new PaperSize("A4", 210, 297));
                set.Items.Add(new PaperSize("Letter", 215.9, 279.4));
                foreach (PaperSize custom in StandInPrinters.CustomPapers(this.PrinterName))
                {
                    set.Items.RemoveAll(p => p.Name == custom.Name);
                    set.Items.Add(custom);
                }
                return set;
            }
        }

        public void SelectNewPrintDriver(string strPrinterName)
        {
            if (string.IsNullOrEmpty(strPrinterName))
                throw new Autodesk.Revit.Exceptions.ArgumentException("the printer name is empty");
            this.PrinterName = strPrinterName;
        }

        public bool Apply()
        {
            return true;
        }

        /// <summary>
        /// With PrintToFile, writes PrintToFileName: a one-page PDF whose page is the current setting's paper
        /// (A4 when none), landscape or portrait, with a line naming the sheet. The printer writes it on its own
        /// thread, PrintDelay after the call returns.
        /// </summary>
        public bool SubmitPrint(View view)
        {
            if (null == view)
                throw new Autodesk.Revit.Exceptions.ArgumentException("view is null");
            // With PrintToFile off nothing is printed at all, yet true is returned, unlike Revit,
            // which sends the view to the selected printer.
            if (!this.PrintToFile)
                return true;
            if (string.IsNullOrEmpty(this.PrintToFileName))
                throw new InvalidOperationException("PrintToFileName is not set");
            // Only the paper and the page orientation are read from the setting; zoom, placement,
            // hidden-line, raster and colour settings change nothing in the output, unlike Revit,
            // which applies them when it prints.
            PrintParameters parameters = this.PrintSetup.CurrentPrintSetting.PrintParameters;
            PaperSize paper = parameters.PaperSize ?? new PaperSize("A4", 210, 297);
            double longSide = Math.Max(paper.Side1, paper.Side2) * 72 / 25.4;
            double shortSide = Math.Min(paper.Side1, paper.Side2) * 72 / 25.4;
            bool landscape = PageOrientationType.Landscape == parameters.PageOrientation;
            ViewSheet sheet = view as ViewSheet;
            string title = null == sheet ? "View " + view.Name : "Sheet " + sheet.SheetNumber + " " + sheet.Name;
            string path = Path.GetFullPath(Document.LocalPath(this.PrintToFileName));
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            byte[] pdf = OnePagePdf(landscape ? longSide : shortSide, landscape ? shortSide : longSide, title);
            new System.Threading.Thread(() =>
            {
                System.Threading.Thread.Sleep(PrintDelay);
                File.WriteAllBytes(path, pdf);
            }).Start();
            return true;
        }

        /// <summary>How long the printer takes to write a PDF, in milliseconds.</summary>
        private const int PrintDelay = 2000;

        /// <summary>
        /// A minimal PDF: one page of the size given (points) with one line of text in Helvetica.
        /// </summary>
        private static byte[] OnePagePdf(double width, double height, string text)
        {
            StringBuilder ascii = new StringBuilder();
            foreach (char c in text)
            {
                if (c < 32 || c > 126)
                    ascii.Append('?');
                else if (c == '(' || c == ')' || c == '\\')
                    ascii.Append('\\').Append(c);
                else
                    ascii.Append(c);
            }
            string content = "BT /F1 24 Tf 36 36 Td (" + ascii + ") Tj ET\n";
            string[] objects =
            {
                "<< /Type /Catalog /Pages 2 0 R >>",
                "<< /Type /Pages /Kids [3 0 R] /Count 1 >>",
                "<< /Type /Page /Parent 2 0 R /MediaBox [0 0 " + Number(width) + " " + Number(height) + "] "
                    + "/Resources << /Font << /F1 5 0 R >> >> /Contents 4 0 R >>",
                "<< /Length " + content.Length + " >>\nstream\n" + content + "endstream",
                "<< /Type /Font /Subtype /Type1 /BaseFont /Helvetica >>",
            };
            StringBuilder pdf = new StringBuilder("%PDF-1.4\n");
            List<int> offsets = new List<int>();
            for (int i = 0; i < objects.Length; i++)
            {
                offsets.Add(pdf.Length);
                pdf.Append(i + 1).Append(" 0 obj\n").Append(objects[i]).Append("\nendobj\n");
            }
            int xref = pdf.Length;
            pdf.Append("xref\n0 ").Append(objects.Length + 1).Append("\n0000000000 65535 f \n");
            foreach (int offset in offsets)
                pdf.Append(offset.ToString("D10", CultureInfo.InvariantCulture)).Append(" 00000 n \n");
            pdf.Append("trailer\n<< /Size ").Append(objects.Length + 1).Append(" /Root 1 0 R >>\nstartxref\n").Append(xref).Append("\n%%EOF\n");
            return Encoding.ASCII.GetBytes(pdf.ToString());
        }

        private static string Number(double value)
        {
            return value.ToString("0.##", CultureInfo.InvariantCulture);
        }
    }

    /// <summary>
    /// The stand-in printers' custom papers, added through Printer32/Printer64.AddCustomPaperSize (this process only).
    /// </summary>
    internal static class StandInPrinters
    {
        private static readonly Dictionary<string, List<PaperSize>> Papers = new Dictionary<string, List<PaperSize>>();

        internal static void Add(string printer, string paper, double side1, double side2)
        {
            if (string.IsNullOrEmpty(printer) || string.IsNullOrEmpty(paper) || side1 <= 0 || side2 <= 0)
                throw new ArgumentException("a custom paper needs a printer, a name and two positive sides");
            lock (Papers)
            {
                List<PaperSize> list;
                if (!Papers.TryGetValue(printer, out list))
                {
                    list = new List<PaperSize>();
                    Papers.Add(printer, list);
                }
                list.RemoveAll(p => p.Name == paper);
                list.Add(new PaperSize(paper, side1, side2));
            }
        }

        internal static List<PaperSize> CustomPapers(string printer)
        {
            lock (Papers)
            {
                List<PaperSize> list;
                return Papers.TryGetValue(printer, out list) ? new List<PaperSize>(list) : new List<PaperSize>();
            }
        }
    }
}
