// Stands in for Revit's element queries (Autodesk.Revit.DB: FilteredElementCollector, ElementFilter,
// ElementClassFilter, ElementCategoryFilter, BoundingBoxIsInsideFilter).
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    public abstract class ElementFilter
    {
        internal abstract bool Passes(Element element);
    }

    /// <summary>
    /// Elements of a class or of a class derived from it.
    /// </summary>
    public class ElementClassFilter : ElementFilter
    {
        private readonly Type type;

        public ElementClassFilter(Type type)
        {
            if (null == type || !typeof(Element).IsAssignableFrom(type))
                throw new Autodesk.Revit.Exceptions.ArgumentException("the type must be an Element class");
            this.type = type;
        }

        internal override bool Passes(Element element)
        {
            return this.type.IsInstanceOfType(element);
        }
    }

    /// <summary>
    /// Elements of a category.
    /// </summary>
    public class ElementCategoryFilter : ElementFilter
    {
        private readonly BuiltInCategory category;

        public ElementCategoryFilter(BuiltInCategory category)
        {
            this.category = category;
        }

        internal override bool Passes(Element element)
        {
            Category c = element.Category;
            return null != c && c.Id.IntegerValue == (int)this.category;
        }
    }

    /// <summary>
    /// Elements whose box lies wholly inside the outline; elements without a box do not pass.
    /// </summary>
    public class BoundingBoxIsInsideFilter : ElementFilter
    {
        private const double Tolerance = 1e-9;
        private readonly Outline outline;

        public BoundingBoxIsInsideFilter(Outline outline)
        {
            if (null == outline)
                throw new Autodesk.Revit.Exceptions.ArgumentException("outline is null");
            this.outline = outline;
        }

        internal override bool Passes(Element element)
        {
            BoundingBoxXYZ box = element.get_BoundingBox(null);
            if (null == box)
                return false;
            XYZ min = this.outline.MinimumPoint;
            XYZ max = this.outline.MaximumPoint;
            return box.Min.X >= min.X - Tolerance && box.Min.Y >= min.Y - Tolerance && box.Min.Z >= min.Z - Tolerance
                && box.Max.X <= max.X + Tolerance && box.Max.Y <= max.Y + Tolerance && box.Max.Z <= max.Z + Tolerance;
        }
    }

    /// <summary>
    /// The document's elements (or those owned by one view) that pass every filter applied.
    /// </summary>
    public class FilteredElementCollector : IEnumerable<Element>
    {
        private readonly Document document;
        private readonly ElementId viewId;
        private readonly List<Func<Element, bool>> filters = new List<Func<Element, bool>>();

        public FilteredElementCollector(Document document)
        {
            if (null == document)
                throw new Autodesk.Revit.Exceptions.ArgumentException("document is null");
            this.document = document;
        }

        /// <summary>
        /// Only the elements owned by the view.
        /// </summary>
        public FilteredElementCollector(Document document, ElementId viewId)
            : this(document)
        {
            if (!(document.GetElement(viewId) is View))
                throw new Autodesk.Revit.Exceptions.ArgumentException("viewId is not a view of the document");
            this.viewId = viewId;
        }

        public FilteredElementCollector WherePasses(ElementFilter filter)
        {
            if (null == filter)
                throw new Autodesk.Revit.Exceptions.ArgumentException("filter is null");
            this.filters.Add(filter.Passes);
            return this;
        }

        public FilteredElementCollector OfClass(Type type)
        {
            return this.WherePasses(new ElementClassFilter(type));
        }

        public FilteredElementCollector WhereElementIsNotElementType()
        {
            this.filters.Add(e => !(e is ElementType));
            return this;
        }

        public IList<Element> ToElements()
        {
            return new List<Element>(this);
        }

        public IEnumerator<Element> GetEnumerator()
        {
            // Revit throws InvalidOperationException when a collector with no filter applied is
            // iterated; this stub instead yields every element of the document.
            foreach (Element element in this.document.AllElements())
            {
                // Revit's view-scoped collector returns the elements visible in the view, model
                // elements included; this stub keeps only the elements whose owner view is that
                // view.
                if (null != this.viewId && element.OwnerViewId != this.viewId)
                    continue;
                if (this.filters.TrueForAll(f => f(element)))
                    yield return element;
            }
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return this.GetEnumerator();
        }
    }
}
