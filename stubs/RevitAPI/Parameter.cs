// Stands in for Revit's parameters and shared parameters (Autodesk.Revit.DB: Parameter, ParameterSet, StorageType,
// BuiltInParameter, Definition, ExternalDefinition, DefinitionFile, DefinitionGroups, DefinitionGroup, Definitions,
// Binding, ElementBinding, InstanceBinding, BindingMap).
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;

    public enum StorageType
    {
        None,
        Integer,
        Double,
        String,
        ElementId,
    }

    /// <summary>
    /// The built-in parameters the stand-in knows.
    /// </summary>
    public enum BuiltInParameter
    {
        INVALID = -1,
        MATERIAL_PARAM_COLOR = -1001300,
        MATERIAL_PARAM_TRANSPARENCY = -1001301,
    }

    /// <summary>
    /// A parameter's name (and, for a shared parameter, its GUID).
    /// </summary>
    public class Definition
    {
        internal Definition(string name, StorageType storageType)
        {
            this.Name = name;
            this.StorageType = storageType;
        }

        public string Name { get; private set; }

        internal StorageType StorageType { get; private set; }
    }

    /// <summary>
    /// A parameter definition read from a shared-parameter file.
    /// </summary>
    public class ExternalDefinition : Definition
    {
        internal ExternalDefinition(string name, StorageType storageType, Guid guid)
            : base(name, storageType)
        {
            this.GUID = guid;
        }

        public Guid GUID { get; private set; }
    }

    /// <summary>
    /// One value of an element. A parameter may have no value yet (AsString gives null).
    /// </summary>
    public class Parameter
    {
        private object value;

        internal Parameter(string name, StorageType storageType, object value)
            : this(new Definition(name, storageType), value)
        {
        }

        internal Parameter(Definition definition, object value)
        {
            this.Definition = definition;
            this.BuiltIn = BuiltInParameter.INVALID;
            this.value = value;
        }

        public Definition Definition { get; private set; }

        public StorageType StorageType
        {
            get { return this.Definition.StorageType; }
        }

        public bool HasValue
        {
            get { return null != this.value; }
        }

        internal BuiltInParameter BuiltIn { get; set; }

        internal object Value
        {
            get { return this.value; }
        }

        public double AsDouble()
        {
            return this.StorageType == StorageType.Double && null != this.value ? (double)this.value : 0.0;
        }

        public int AsInteger()
        {
            return this.StorageType == StorageType.Integer && null != this.value ? (int)this.value : 0;
        }

        public string AsString()
        {
            return this.StorageType == StorageType.String ? (string)this.value : null;
        }

        public ElementId AsElementId()
        {
            return this.StorageType == StorageType.ElementId && null != this.value ? (ElementId)this.value : ElementId.InvalidElementId;
        }

        /// <summary>
        /// The text is the stored number in invariant culture with no units, and an ElementId's
        /// plain integer, unlike Revit, which formats the value as its user interface shows it,
        /// with the document's units, and gives the element's name for an ElementId parameter.
        /// </summary>
        public string AsValueString()
        {
            if (null == this.value)
                return null;
            switch (this.StorageType)
            {
                case StorageType.Double:
                    return ((double)this.value).ToString(CultureInfo.InvariantCulture);
                case StorageType.Integer:
                    return ((int)this.value).ToString(CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    return ((ElementId)this.value).IntegerValue.ToString(CultureInfo.InvariantCulture);
                default:
                    return this.value.ToString();
            }
        }

        public bool Set(double value)
        {
            return this.SetValue(StorageType.Double, value);
        }

        public bool Set(int value)
        {
            return this.SetValue(StorageType.Integer, value);
        }

        public bool Set(string value)
        {
            return this.SetValue(StorageType.String, value);
        }

        public bool Set(ElementId value)
        {
            return null != value && this.SetValue(StorageType.ElementId, value);
        }

        /// <summary>
        /// The setters check only the storage type, so they succeed with no transaction open and on
        /// any parameter, unlike Revit, which throws when the document is changed outside a
        /// transaction and refuses to set a read-only parameter.
        /// </summary>
        private bool SetValue(StorageType storageType, object newValue)
        {
            if (this.StorageType != storageType)
                return false;
            this.value = newValue;
            return true;
        }

        internal Parameter Clone()
        {
            Parameter copy = new Parameter(this.Definition, this.value);
            copy.BuiltIn = this.BuiltIn;
            return copy;
        }

        /// <summary>
        /// The value as written in the document file.
        /// </summary>
        internal string ValueText
        {
            get
            {
                if (null == this.value)
                    return null;
                if (this.StorageType == StorageType.Double)
                    return ((double)this.value).ToString("R", CultureInfo.InvariantCulture);
                return this.AsValueString();
            }
        }

        internal static object ParseValue(StorageType storageType, string text)
        {
            if (null == text)
                return null;
            switch (storageType)
            {
                case StorageType.Double:
                    return double.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.Integer:
                    return int.Parse(text, CultureInfo.InvariantCulture);
                case StorageType.ElementId:
                    return new ElementId(int.Parse(text, CultureInfo.InvariantCulture));
                case StorageType.String:
                    return text;
                default:
                    return null;
            }
        }
    }

    /// <summary>
    /// An element's parameters.
    /// </summary>
    public class ParameterSet : IEnumerable
    {
        private readonly List<Parameter> items;

        internal ParameterSet(List<Parameter> items)
        {
            this.items = items;
        }

        public int Size
        {
            get { return this.items.Count; }
        }

        public bool IsEmpty
        {
            get { return 0 == this.items.Count; }
        }

        public IEnumerator GetEnumerator()
        {
            return this.items.GetEnumerator();
        }
    }

    /// <summary>
    /// A shared-parameter file: groups of definitions.
    /// </summary>
    public class DefinitionFile
    {
        internal DefinitionFile(string filename)
        {
            this.Filename = filename;
            this.Groups = new DefinitionGroups();
        }

        public string Filename { get; private set; }

        public DefinitionGroups Groups { get; private set; }

        /// <summary>
        /// Reads Revit's tab-separated format: "*GROUP"/"*PARAM" header lines name the columns of the "GROUP" and
        /// "PARAM" lines that follow; lines starting with # are comments.
        /// </summary>
        internal static DefinitionFile Read(string path)
        {
            DefinitionFile file = new DefinitionFile(path);
            Dictionary<string, string[]> headers = new Dictionary<string, string[]>();
            Dictionary<string, DefinitionGroup> groupsById = new Dictionary<string, DefinitionGroup>();
            foreach (string rawLine in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = rawLine.TrimEnd('\r');
                if (0 == line.Trim().Length || line.StartsWith("#", StringComparison.Ordinal))
                    continue;
                string[] cells = line.Split('\t');
                if (cells[0].StartsWith("*", StringComparison.Ordinal))
                {
                    headers[cells[0].Substring(1)] = cells;
                    continue;
                }
                string[] header;
                if (!headers.TryGetValue(cells[0], out header))
                    continue;
                if (cells[0] == "GROUP")
                {
                    DefinitionGroup group = new DefinitionGroup(Cell(header, cells, "NAME"));
                    groupsById[Cell(header, cells, "ID")] = group;
                    file.Groups.Items.Add(group);
                }
                else if (cells[0] == "PARAM")
                {
                    DefinitionGroup group;
                    if (!groupsById.TryGetValue(Cell(header, cells, "GROUP"), out group))
                        throw new InvalidDataException("shared parameter " + Cell(header, cells, "NAME") + " names no known group");
                    Guid guid;
                    Guid.TryParse(Cell(header, cells, "GUID"), out guid);
                    group.Definitions.Items.Add(new ExternalDefinition(Cell(header, cells, "NAME"), StorageOf(Cell(header, cells, "DATATYPE")), guid));
                }
            }
            return file;
        }

        private static string Cell(string[] header, string[] cells, string column)
        {
            int index = Array.IndexOf(header, column);
            return index > 0 && index < cells.Length ? cells[index] : string.Empty;
        }

        internal static StorageType StorageOf(string dataType)
        {
            switch (dataType.ToUpperInvariant())
            {
                case "INTEGER":
                case "YESNO":
                    return StorageType.Integer;
                case "TEXT":
                case "URL":
                case "MULTILINETEXT":
                case "":
                    return StorageType.String;
                case "MATERIAL":
                case "FAMILYTYPE":
                    return StorageType.ElementId;
                default:
                    return StorageType.Double;
            }
        }
    }

    /// <summary>
    /// The groups of a shared-parameter file; the indexer gives null for a missing name.
    /// </summary>
    public class DefinitionGroups : IEnumerable
    {
        internal readonly List<DefinitionGroup> Items = new List<DefinitionGroup>();

        public int Size
        {
            get { return this.Items.Count; }
        }

        public DefinitionGroup this[string name]
        {
            get { return this.Items.Find(g => g.Name == name); }
        }

        public IEnumerator GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }
    }

    /// <summary>
    /// One group of a shared-parameter file.
    /// </summary>
    public class DefinitionGroup
    {
        internal DefinitionGroup(string name)
        {
            this.Name = name;
            this.Definitions = new Definitions();
        }

        public string Name { get; private set; }

        public Definitions Definitions { get; private set; }
    }

    /// <summary>
    /// The definitions of a group; the indexer gives null for a missing name.
    /// </summary>
    public class Definitions : IEnumerable
    {
        internal readonly List<Definition> Items = new List<Definition>();

        public int Size
        {
            get { return this.Items.Count; }
        }

        public Definition this[string name]
        {
            get { return this.Items.Find(d => d.Name == name); }
        }

        public IEnumerator GetEnumerator()
        {
            return this.Items.GetEnumerator();
        }
    }

    public abstract class Binding
    {
    }

    public abstract class ElementBinding : Binding
    {
        internal ElementBinding(CategorySet categories)
        {
            this.Categories = categories;
        }

        public CategorySet Categories { get; set; }
    }

    /// <summary>
    /// Binds a parameter to every instance of the given categories.
    /// </summary>
    public class InstanceBinding : ElementBinding
    {
        internal InstanceBinding(CategorySet categories)
            : base(categories)
        {
        }
    }

    /// <summary>
    /// The document's parameter bindings. Insert adds the parameter (no value) to every element of the bound
    /// categories, now and when such elements are made later.
    /// </summary>
    public class BindingMap
    {
        private readonly Document document;

        internal BindingMap(Document document)
        {
            this.document = document;
        }

        public int Size
        {
            get { return this.document.Bindings.Count; }
        }

        public bool Contains(Definition definition)
        {
            return null != definition && null != this.document.FindBinding(definition.Name);
        }

        /// <summary>
        /// False (and nothing changes) when a parameter of that name is bound already.
        /// </summary>
        public bool Insert(Definition definition, Binding binding)
        {
            // Bindings change here with no transaction open, unlike Revit, which throws when the
            // binding map is changed outside a transaction.
            ElementBinding elementBinding = binding as ElementBinding;
            if (null == definition || null == elementBinding)
                throw new Autodesk.Revit.Exceptions.ArgumentException("definition and binding must not be null");
            if (this.Contains(definition))
                return false;
            Document.BoundParameter bound = new Document.BoundParameter();
            bound.Definition = definition;
            foreach (Category category in elementBinding.Categories)
                bound.Categories.Add((BuiltInCategory)category.Id.IntegerValue);
            this.document.Bindings.Add(bound);
            foreach (Element element in this.document.AllElements())
                this.document.ApplyBindings(element);
            return true;
        }
    }
}
