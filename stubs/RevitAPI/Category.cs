// Stands in for Revit's ids and categories (Autodesk.Revit.DB: ElementId, BuiltInCategory, Category, CategoryNameMap,
// Categories, Settings, CategorySet). A line style is a subcategory of Lines.
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections;
    using System.Collections.Generic;

    /// <summary>
    /// An element's id; two ids are equal when their values are.
    /// </summary>
    public class ElementId : IComparable<ElementId>
    {
        public ElementId(int id)
        {
            this.IntegerValue = id;
        }

        public ElementId(BuiltInCategory category)
        {
            this.IntegerValue = (int)category;
        }

        public static ElementId InvalidElementId
        {
            get { return new ElementId(-1); }
        }

        public int IntegerValue { get; private set; }

        public static bool operator ==(ElementId a, ElementId b)
        {
            if (ReferenceEquals(a, b))
                return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null))
                return false;
            return a.IntegerValue == b.IntegerValue;
        }

        public static bool operator !=(ElementId a, ElementId b)
        {
            return !(a == b);
        }

        public override bool Equals(object obj)
        {
            return this == obj as ElementId;
        }

        public override int GetHashCode()
        {
            return this.IntegerValue;
        }

        public int CompareTo(ElementId other)
        {
            return this.IntegerValue.CompareTo(other.IntegerValue);
        }

        public override string ToString()
        {
            return this.IntegerValue.ToString();
        }
    }

    /// <summary>
    /// The built-in categories the stand-in knows (values as in Revit).
    /// </summary>
    public enum BuiltInCategory
    {
        INVALID = -1,
        OST_Lines = -2000051,
        OST_IOSDetailGroups = -2000096,
        OST_GenericAnnotation = -2000150,
        OST_Views = -2000279,
        OST_TitleBlocks = -2000280,
        OST_TextNotes = -2000300,
        OST_DetailComponents = -2002000,
        OST_Sheets = -2003100,
        OST_ProjectInformation = -2003101,
    }

    /// <summary>
    /// A category or subcategory.
    /// </summary>
    public class Category
    {
        internal Category(ElementId id, string name, Category parent)
        {
            this.Id = id;
            this.Name = name;
            this.Parent = parent;
            // Every category here starts with no subcategories, unlike Revit, where the Lines
            // category already holds the built-in line styles.
            this.SubCategories = new CategoryNameMap();
            this.LineColor = new Color(0, 0, 0);
        }

        public ElementId Id { get; internal set; }

        public string Name { get; internal set; }

        public Category Parent { get; private set; }

        public CategoryNameMap SubCategories { get; private set; }

        public Color LineColor { get; set; }
    }

    /// <summary>
    /// Categories by name.
    /// </summary>
    public class CategoryNameMap : IEnumerable
    {
        internal readonly List<Category> Items = new List<Category>();

        public int Size
        {
            get { return this.Items.Count; }
        }

        public Category this[string name]
        {
            get { return this.Items.Find(c => c.Name == name); }
        }

        public bool Contains(string name)
        {
            return null != this[name];
        }

        public IEnumerator GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }
    }

    /// <summary>
    /// The document's categories.
    /// </summary>
    public class Categories : CategoryNameMap
    {
        private readonly Dictionary<BuiltInCategory, Category> builtIn = new Dictionary<BuiltInCategory, Category>();

        /// <summary>
        /// This stub fills in only these nine built-in categories, so the BuiltInCategory indexer
        /// gives null for every other value, where a Revit document has many more categories.
        /// </summary>
        internal Categories()
        {
            this.Add(BuiltInCategory.OST_Lines, "线");
            this.Add(BuiltInCategory.OST_IOSDetailGroups, "详图组");
            this.Add(BuiltInCategory.OST_GenericAnnotation, "常规注释");
            this.Add(BuiltInCategory.OST_Views, "视图");
            this.Add(BuiltInCategory.OST_TitleBlocks, "图框");
            this.Add(BuiltInCategory.OST_TextNotes, "文字注释");
            this.Add(BuiltInCategory.OST_DetailComponents, "详图项目");
            this.Add(BuiltInCategory.OST_Sheets, "图纸");
            this.Add(BuiltInCategory.OST_ProjectInformation, "项目信息");
        }

        public Category this[BuiltInCategory category]
        {
            get
            {
                Category result;
                return this.builtIn.TryGetValue(category, out result) ? result : null;
            }
        }

        private void Add(BuiltInCategory category, string name)
        {
            Category c = new Category(new ElementId(category), name, null);
            this.builtIn.Add(category, c);
            this.Items.Add(c);
        }
    }

    /// <summary>
    /// The document's settings.
    /// </summary>
    public class Settings
    {
        internal Settings(Categories categories)
        {
            this.Categories = categories;
        }

        public Categories Categories { get; private set; }
    }

    /// <summary>
    /// A set of categories, for a parameter binding.
    /// </summary>
    public class CategorySet : IEnumerable
    {
        internal readonly List<Category> Items = new List<Category>();

        public int Size
        {
            get { return this.Items.Count; }
        }

        public bool Insert(Category category)
        {
            if (null == category)
                throw new Autodesk.Revit.Exceptions.ArgumentException("category is null");
            if (this.Items.Contains(category))
                return false;
            this.Items.Add(category);
            return true;
        }

        public bool Contains(Category category)
        {
            return this.Items.Contains(category);
        }

        public IEnumerator GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }
    }
}
