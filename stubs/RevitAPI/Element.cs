// Stands in for Revit's elements (Autodesk.Revit.DB: Element, ElementType, ProjectInfo, View, ViewSheet, Family,
// FamilySymbol, FamilyInstance, CurveElement, DetailCurve, DetailLine, TextNote, TextNoteType, Group, GraphicsStyle,
// Material, MaterialSet, ElementSet).
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// Anything in the document, with an id and parameters.
    /// </summary>
    public class Element
    {
        internal readonly List<Parameter> ParameterList = new List<Parameter>();
        private string name = string.Empty;

        internal Element()
        {
            this.Id = ElementId.InvalidElementId;
            this.OwnerViewId = ElementId.InvalidElementId;
        }

        public Document Document { get; internal set; }

        public ElementId Id { get; internal set; }

        public virtual string Name
        {
            get { return this.name; }
            set { this.name = value; }
        }

        public virtual Category Category { get; internal set; }

        /// <summary>
        /// The view that owns a view-specific element (detail lines, text, title blocks on a sheet), else invalid.
        /// </summary>
        public ElementId OwnerViewId { get; internal set; }

        public ParameterSet Parameters
        {
            get { return new ParameterSet(this.ParameterList); }
        }

        /// <summary>
        /// The materials of the element's geometry; placeholder families have none.
        /// </summary>
        public MaterialSet Materials
        {
            get { return new MaterialSet(); }
        }

        public virtual Location Location
        {
            get { return null; }
        }

        /// <summary>
        /// The first parameter of that name, or null.
        /// </summary>
        public Parameter get_Parameter(string name)
        {
            return this.ParameterList.Find(p => p.Definition.Name == name);
        }

        public Parameter get_Parameter(BuiltInParameter parameterId)
        {
            return BuiltInParameter.INVALID == parameterId ? null : this.ParameterList.Find(p => p.BuiltIn == parameterId);
        }

        /// <summary>
        /// The element's box, or null when it has none.
        /// </summary>
        public virtual BoundingBoxXYZ get_BoundingBox(View view)
        {
            return null;
        }

        internal void SetName(string value)
        {
            this.name = value ?? string.Empty;
        }
    }

    /// <summary>
    /// A type (symbol) element.
    /// </summary>
    public class ElementType : Element
    {
        internal ElementType()
        {
        }
    }

    /// <summary>
    /// The project information element.
    /// </summary>
    public class ProjectInfo : Element
    {
        internal ProjectInfo()
        {
            this.SetName("项目信息");
        }
    }

    /// <summary>
    /// A view; owns view-specific elements.
    /// </summary>
    public class View : Element
    {
        internal View()
        {
        }
    }

    /// <summary>
    /// A sheet.
    /// </summary>
    public class ViewSheet : View
    {
        private string sheetNumber = string.Empty;

        internal ViewSheet()
        {
        }

        public string SheetNumber
        {
            get
            {
                return this.sheetNumber;
            }

            set
            {
                if (string.IsNullOrEmpty(value))
                    throw new Autodesk.Revit.Exceptions.ArgumentException("a sheet number must not be empty");
                foreach (Element element in this.Document.AllElements())
                {
                    ViewSheet other = element as ViewSheet;
                    if (null != other && other != this && other.sheetNumber == value)
                        throw new Autodesk.Revit.Exceptions.ArgumentException("sheet number " + value + " is already in use");
                }
                this.sheetNumber = value;
            }
        }

        internal void SetNumber(string value)
        {
            this.sheetNumber = value ?? string.Empty;
        }
    }

    /// <summary>
    /// A loaded family; its file listed its category and instance parameters.
    /// </summary>
    public class Family : Element
    {
        internal readonly List<Parameter> InstanceParameters = new List<Parameter>();

        internal Family()
        {
        }

        internal BuiltInCategory FamilyBuiltInCategory { get; set; }

        public Category FamilyCategory
        {
            get { return this.Document.Settings.Categories[this.FamilyBuiltInCategory]; }
        }
    }

    /// <summary>
    /// The one type of a loaded family, named after the family file.
    /// </summary>
    public class FamilySymbol : ElementType
    {
        internal FamilySymbol()
        {
        }

        public Family Family { get; internal set; }

        public override string Name
        {
            get { return null == this.Family ? base.Name : this.Family.Name; }
            set { base.Name = value; }
        }

        public override Category Category
        {
            get { return null == this.Family ? null : this.Family.FamilyCategory; }
            internal set { }
        }
    }

    /// <summary>
    /// A placed family; a title block's box runs from its location by (Length, Width).
    /// </summary>
    public class FamilyInstance : Element
    {
        internal FamilyInstance()
        {
        }

        public FamilySymbol Symbol { get; internal set; }

        public override string Name
        {
            get { return null == this.Symbol ? base.Name : this.Symbol.Name; }
            set { base.Name = value; }
        }

        public override Category Category
        {
            get { return null == this.Symbol ? null : this.Symbol.Category; }
            internal set { }
        }

        public override Location Location
        {
            get { return this.Point; }
        }

        internal LocationPoint Point { get; set; }

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            XYZ origin = this.Point.Point;
            Parameter length = this.get_Parameter("Length");
            Parameter width = this.get_Parameter("Width");
            double dx = null == length ? 0 : length.AsDouble();
            double dy = null == width ? 0 : width.AsDouble();
            XYZ corner = origin + new XYZ(dx, dy, 0);
            return new BoundingBoxXYZ { Min = XYZ.Min(origin, corner), Max = XYZ.Max(origin, corner) };
        }
    }

    /// <summary>
    /// The style of a line: one per subcategory of Lines.
    /// </summary>
    public class GraphicsStyle : Element
    {
        internal GraphicsStyle()
        {
        }

        public Category GraphicsStyleCategory { get; internal set; }

        public override string Name
        {
            get { return null == this.GraphicsStyleCategory ? base.Name : this.GraphicsStyleCategory.Name; }
            set { base.Name = value; }
        }
    }

    /// <summary>
    /// An element drawn as a curve.
    /// </summary>
    public class CurveElement : Element
    {
        private Curve curve;
        private GraphicsStyle lineStyle;

        internal CurveElement()
        {
        }

        public Curve GeometryCurve
        {
            get
            {
                return this.curve;
            }

            set
            {
                if (null == value || !value.IsBound)
                    throw new Autodesk.Revit.Exceptions.ArgumentException("the curve must be bound");
                this.curve = value;
            }
        }

        /// <summary>
        /// The line style, a GraphicsStyle of a subcategory of Lines.
        /// </summary>
        public Element LineStyle
        {
            get
            {
                return this.lineStyle;
            }

            set
            {
                GraphicsStyle style = value as GraphicsStyle;
                if (null == style || null == style.GraphicsStyleCategory || null == style.GraphicsStyleCategory.Parent)
                    throw new Autodesk.Revit.Exceptions.ArgumentException("the line style must be a GraphicsStyle of a line style");
                this.lineStyle = style;
            }
        }

        internal void SetLineStyle(GraphicsStyle style)
        {
            this.lineStyle = style;
        }

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            XYZ a = this.curve.GetEndPoint(0);
            XYZ b = this.curve.GetEndPoint(1);
            return new BoundingBoxXYZ { Min = XYZ.Min(a, b), Max = XYZ.Max(a, b) };
        }
    }

    public class DetailCurve : CurveElement
    {
        internal DetailCurve()
        {
        }
    }

    /// <summary>
    /// A straight detail line owned by a view.
    /// </summary>
    public class DetailLine : DetailCurve
    {
        internal DetailLine()
        {
            this.SetName("详图线");
        }
    }

    /// <summary>
    /// A text note type; its parameter 文字大小 is the text size.
    /// </summary>
    public class TextNoteType : ElementType
    {
        internal TextNoteType()
        {
        }
    }

    /// <summary>
    /// A text note owned by a view; its box is its origin.
    /// </summary>
    public class TextNote : Element
    {
        internal TextNote()
        {
        }

        public string Text { get; set; }

        public XYZ Coord { get; set; }

        public double Width { get; set; }

        public XYZ BaseDirection { get; internal set; }

        public XYZ UpDirection { get; internal set; }

        internal TextAlignFlags Align { get; set; }

        public TextNoteType TextNoteType { get; set; }

        public override string Name
        {
            get { return null == this.TextNoteType ? base.Name : this.TextNoteType.Name; }
            set { base.Name = value; }
        }

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            return new BoundingBoxXYZ { Min = this.Coord, Max = this.Coord };
        }
    }

    [Flags]
    public enum TextAlignFlags
    {
        TEF_ALIGN_LEFT = 1,
        TEF_ALIGN_RIGHT = 2,
        TEF_ALIGN_CENTER = 4,
        TEF_ALIGN_TOP = 8,
        TEF_ALIGN_BOTTOM = 16,
        TEF_ALIGN_MIDDLE = 32,
    }

    /// <summary>
    /// A group of elements; its box is the union of its members' boxes.
    /// </summary>
    public class Group : Element
    {
        internal readonly List<ElementId> Members = new List<ElementId>();

        internal Group()
        {
        }

        public IList<ElementId> GetMemberIds()
        {
            return new List<ElementId>(this.Members);
        }

        public override BoundingBoxXYZ get_BoundingBox(View view)
        {
            BoundingBoxXYZ result = null;
            foreach (ElementId id in this.Members)
            {
                Element member = this.Document.GetElement(id);
                BoundingBoxXYZ box = null == member ? null : member.get_BoundingBox(view);
                if (null == box)
                    continue;
                if (null == result)
                    result = new BoundingBoxXYZ { Min = box.Min, Max = box.Max };
                else
                    result = new BoundingBoxXYZ { Min = XYZ.Min(result.Min, box.Min), Max = XYZ.Max(result.Max, box.Max) };
            }
            return result;
        }
    }

    /// <summary>
    /// A material, with its colour and transparency as built-in parameters.
    /// </summary>
    public class Material : Element
    {
        internal Material()
        {
            Parameter color = new Parameter("颜色", StorageType.Integer, 0);
            color.BuiltIn = BuiltInParameter.MATERIAL_PARAM_COLOR;
            Parameter transparency = new Parameter("透明度", StorageType.Integer, 0);
            transparency.BuiltIn = BuiltInParameter.MATERIAL_PARAM_TRANSPARENCY;
            this.ParameterList.Add(color);
            this.ParameterList.Add(transparency);
        }
    }

    /// <summary>
    /// A set of materials.
    /// </summary>
    public class MaterialSet : IEnumerable
    {
        internal readonly List<Material> Items = new List<Material>();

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
    /// A set of elements (each at most once).
    /// </summary>
    public class ElementSet : IEnumerable
    {
        internal readonly List<Element> Items = new List<Element>();

        public int Size
        {
            get { return this.Items.Count; }
        }

        public bool IsEmpty
        {
            get { return 0 == this.Items.Count; }
        }

        public bool Insert(Element element)
        {
            if (null == element)
                throw new Autodesk.Revit.Exceptions.ArgumentException("element is null");
            if (this.Contains(element))
                return false;
            this.Items.Add(element);
            return true;
        }

        public bool Contains(Element element)
        {
            return this.Items.Exists(e => e.Id == element.Id && e.Document == element.Document);
        }

        public IEnumerator GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }
    }
}
