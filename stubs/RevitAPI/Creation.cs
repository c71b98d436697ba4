// Stands in for Revit's creation factories (Autodesk.Revit.Creation.Document, reached as Document.Create, and
// Autodesk.Revit.Creation.Application, reached as Application.Create).
namespace Autodesk.Revit.Creation
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using Autodesk.Revit.DB;

    /// <summary>
    /// Makes elements in one document.
    /// </summary>
    public class Document
    {
        private readonly Autodesk.Revit.DB.Document document;

        internal Document(Autodesk.Revit.DB.Document document)
        {
            this.document = document;
        }

        /// <summary>
        /// Places the symbol at the point, owned by the view; the instance gets the family's parameters.
        /// </summary>
        public FamilyInstance NewFamilyInstance(XYZ location, FamilySymbol symbol, View specView)
        {
            if (null == location || null == symbol || null == specView)
                throw new Autodesk.Revit.Exceptions.ArgumentException("location, symbol and view must not be null");
            FamilyInstance instance = new FamilyInstance();
            instance.Symbol = symbol;
            instance.Point = new LocationPoint(location);
            foreach (Parameter parameter in symbol.Family.InstanceParameters)
                instance.ParameterList.Add(parameter.Clone());
            instance.OwnerViewId = specView.Id;
            return this.document.AddElement(instance);
        }

        /// <summary>
        /// A new sheet (next free number, name 未命名) holding an instance of the title block at its origin; a null
        /// title block gives a sheet without one.
        /// </summary>
        public ViewSheet NewViewSheet(FamilySymbol titleBlock)
        {
            ViewSheet sheet = new ViewSheet();
            sheet.SetName("未命名");
            sheet.SetNumber(this.NextSheetNumber());
            sheet.Category = this.document.Settings.Categories[BuiltInCategory.OST_Sheets];
            this.document.AddElement(sheet);
            if (null != titleBlock)
                this.NewFamilyInstance(XYZ.Zero, titleBlock, sheet);
            return sheet;
        }

        /// <summary>
        /// A detail line owned by the view, in the default line style (细线 when there is one).
        /// </summary>
        public DetailCurve NewDetailCurve(View view, Curve geometryCurve)
        {
            if (null == view || null == geometryCurve)
                throw new Autodesk.Revit.Exceptions.ArgumentException("view and curve must not be null");
            // Revit's NewDetailCurve accepts any bound curve, arcs included; this stub refuses
            // every curve that is not a line.
            if (!(geometryCurve is Line))
                throw new Autodesk.Revit.Exceptions.ArgumentException("the stand-in draws straight detail lines only");
            DetailLine line = new DetailLine();
            line.GeometryCurve = geometryCurve;
            GraphicsStyle style = this.document.FindLineStyle("细线");
            if (null == style)
            {
                foreach (Element element in this.document.AllElements())
                {
                    style = element as GraphicsStyle;
                    if (null != style)
                        break;
                }
            }
            if (null == style)
                throw new InvalidOperationException("the document has no line style");
            line.SetLineStyle(style);
            line.Category = this.document.Settings.Categories[BuiltInCategory.OST_Lines];
            line.OwnerViewId = view.Id;
            return this.document.AddElement(line);
        }

        /// <summary>
        /// A text note owned by the view, of the document's first text note type.
        /// </summary>
        public TextNote NewTextNote(View view, XYZ origin, XYZ baseVec, XYZ upVec, double lineWidth, TextAlignFlags textAlign, string strText)
        {
            if (null == view || null == origin || null == baseVec || null == upVec)
                throw new Autodesk.Revit.Exceptions.ArgumentException("view, origin and directions must not be null");
            TextNoteType type = null;
            foreach (Element element in this.document.AllElements())
            {
                type = element as TextNoteType;
                if (null != type)
                    break;
            }
            if (null == type)
                throw new InvalidOperationException("the document has no text note type");
            TextNote note = new TextNote();
            note.TextNoteType = type;
            note.Coord = origin;
            note.BaseDirection = baseVec;
            note.UpDirection = upVec;
            note.Width = lineWidth;
            note.Align = textAlign;
            note.Text = strText ?? string.Empty;
            note.Category = this.document.Settings.Categories[BuiltInCategory.OST_TextNotes];
            note.OwnerViewId = view.Id;
            return this.document.AddElement(note);
        }

        /// <summary>
        /// A detail group of the elements, owned by their view, named 详图组 N.
        /// </summary>
        public Group NewGroup(ElementSet elementSet)
        {
            if (null == elementSet || elementSet.IsEmpty)
                throw new Autodesk.Revit.Exceptions.ArgumentException("a group needs at least one element");
            // Revit makes a model group from model elements and a detail group from view-specific
            // ones; this stub always makes a detail group and requires all members to share one
            // owner view.
            Group group = new Group();
            ElementId ownerViewId = null;
            foreach (Element element in elementSet)
            {
                if (null == this.document.GetElement(element.Id))
                    throw new Autodesk.Revit.Exceptions.ArgumentException("element " + element.Id + " is not in the document");
                if (null == ownerViewId)
                    ownerViewId = element.OwnerViewId;
                else if (ownerViewId != element.OwnerViewId)
                    throw new Autodesk.Revit.Exceptions.ArgumentException("the elements of a group must belong to one view");
                group.Members.Add(element.Id);
            }
            int number = 1;
            foreach (Element element in this.document.AllElements())
            {
                if (element is Group)
                    number++;
            }
            group.SetName("详图组 " + number);
            group.Category = this.document.Settings.Categories[BuiltInCategory.OST_IOSDetailGroups];
            group.OwnerViewId = ownerViewId;
            return this.document.AddElement(group);
        }

        /// <summary>
        /// The last sheet's number with its trailing number raised by one (A-01 gives A-02), else A101.
        /// </summary>
        private string NextSheetNumber()
        {
            HashSet<string> used = new HashSet<string>();
            string last = null;
            foreach (Element element in this.document.AllElements())
            {
                ViewSheet sheet = element as ViewSheet;
                if (null != sheet)
                {
                    used.Add(sheet.SheetNumber);
                    last = sheet.SheetNumber;
                }
            }
            string candidate = null == last ? "A101" : last;
            while (used.Contains(candidate))
                candidate = Increment(candidate);
            return candidate;
        }

        private static string Increment(string number)
        {
            int end = number.Length;
            int start = end;
            while (start > 0 && char.IsDigit(number[start - 1]))
                start--;
            if (start == end)
                return number + "1";
            string digits = number.Substring(start);
            long next = long.Parse(digits, CultureInfo.InvariantCulture) + 1;
            return number.Substring(0, start) + next.ToString(CultureInfo.InvariantCulture).PadLeft(digits.Length, '0');
        }
    }

    /// <summary>
    /// Makes geometry and binding objects.
    /// </summary>
    public class Application
    {
        internal Application()
        {
        }

        public Line NewLine(XYZ startPoint, XYZ endPoint, bool bound)
        {
            if (null == startPoint || null == endPoint)
                throw new Autodesk.Revit.Exceptions.ArgumentException("points must not be null");
            if (startPoint.IsAlmostEqualTo(endPoint))
                throw new Autodesk.Revit.Exceptions.ArgumentException("the end points of a line must differ");
            return new Line(startPoint, endPoint, bound);
        }

        public CategorySet NewCategorySet()
        {
            return new CategorySet();
        }

        public InstanceBinding NewInstanceBinding(CategorySet categorySet)
        {
            return new InstanceBinding(categorySet ?? new CategorySet());
        }
    }
}
