// Stands in for Revit's project document (Autodesk.Revit.DB.Document): elements by id, the active view, categories,
// parameter bindings, family loading, printing, and saving to the stand-in's document file (see DocumentFile.cs).
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Text;
    using System.Xml.Linq;

    /// <summary>
    /// A project held in memory; Application.OpenDocumentFile loads it from its XML file, Save writes it back.
    /// </summary>
    public class Document
    {
        internal readonly SortedDictionary<int, Element> Elements = new SortedDictionary<int, Element>();
        internal readonly List<BoundParameter> Bindings = new List<BoundParameter>();
        private Autodesk.Revit.Creation.Document create;
        private PrintManager printManager;

        internal Document(string pathName)
        {
            this.PathName = pathName;
            this.Settings = new Settings(new Categories());
            this.ParameterBindings = new BindingMap(this);
        }

        /// <summary>
        /// The document file's full path.
        /// </summary>
        public string PathName { get; private set; }

        public string Title
        {
            get { return Path.GetFileName(this.PathName); }
        }

        /// <summary>
        /// The view shown; set by the document file (the view marked Active="true").
        /// </summary>
        public View ActiveView { get; internal set; }

        public Settings Settings { get; private set; }

        public BindingMap ParameterBindings { get; private set; }

        public Autodesk.Revit.Creation.Document Create
        {
            get
            {
                if (null == this.create)
                    this.create = new Autodesk.Revit.Creation.Document(this);
                return this.create;
            }
        }

        public PrintManager PrintManager
        {
            get
            {
                if (null == this.printManager)
                    this.printManager = new PrintManager(this);
                return this.printManager;
            }
        }

        public Element GetElement(ElementId id)
        {
            Element element;
            return null != id && this.Elements.TryGetValue(id.IntegerValue, out element) ? element : null;
        }

        /// <summary>
        /// Loads a placeholder family file (lines "Category=OST_..." and "Param=Name|StorageType|Value"); the family
        /// and its one symbol are named after the file. False when the file is missing or a family of that name is
        /// loaded already (that one is kept, as in Revit).
        /// </summary>
        public bool LoadFamily(string filename)
        {
            if (string.IsNullOrEmpty(filename))
                throw new Autodesk.Revit.Exceptions.ArgumentException("filename is empty");
            string path = LocalPath(filename);
            if (!File.Exists(path))
                return false;
            string name = FileNameWithoutExtension(filename);
            foreach (Element element in this.AllElements())
            {
                if (element is Family && element.Name == name)
                    return false;
            }
            Family family = new Family();
            family.SetName(name);
            family.FamilyBuiltInCategory = BuiltInCategory.OST_GenericAnnotation;
            foreach (string rawLine in File.ReadAllLines(path, Encoding.UTF8))
            {
                string line = rawLine.Trim();
                if (line.StartsWith("Category=", StringComparison.Ordinal))
                {
                    family.FamilyBuiltInCategory = (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), line.Substring("Category=".Length).Trim());
                }
                else if (line.StartsWith("Param=", StringComparison.Ordinal))
                {
                    string[] parts = line.Substring("Param=".Length).Split('|');
                    if (parts.Length < 2)
                        throw new InvalidDataException("bad family parameter line in " + filename + ": " + line);
                    StorageType storageType = (StorageType)Enum.Parse(typeof(StorageType), parts[1].Trim());
                    string text = parts.Length > 2 ? parts[2] : string.Empty;
                    object value = storageType == StorageType.String
                        ? (0 == text.Length ? null : text)
                        : Parameter.ParseValue(storageType, 0 == text.Trim().Length ? "0" : text.Trim());
                    family.InstanceParameters.Add(new Parameter(parts[0].Trim(), storageType, value));
                }
            }
            this.AddElement(family);
            FamilySymbol symbol = new FamilySymbol();
            symbol.Family = family;
            this.AddElement(symbol);
            return true;
        }

        /// <summary>
        /// Writes the document back to its file.
        /// </summary>
        public void Save()
        {
            if (string.IsNullOrEmpty(this.PathName))
                throw new InvalidOperationException("the document has no file yet; use SaveAs");
            this.SaveAs(this.PathName);
        }

        /// <summary>
        /// Writes the document to another file, which becomes the document's file.
        /// </summary>
        public void SaveAs(string filepath)
        {
            string path = Path.GetFullPath(LocalPath(filepath));
            string folder = Path.GetDirectoryName(path);
            if (!string.IsNullOrEmpty(folder))
                Directory.CreateDirectory(folder);
            XDocument file = new XDocument(new XDeclaration("1.0", "utf-8", null), DocumentFile.Write(this));
            using (StreamWriter writer = new StreamWriter(path, false, new UTF8Encoding(false)))
            {
                file.Save(writer);
            }
            this.PathName = path;
        }

        /// <summary>
        /// Reads a document file.
        /// </summary>
        internal static Document Open(string filepath)
        {
            string path = Path.GetFullPath(LocalPath(filepath));
            Document document = new Document(path);
            DocumentFile.Read(document, XDocument.Load(path).Root);
            return document;
        }

        /// <summary>
        /// A path as Revit on Windows would take it: here a backslash is a folder separator too.
        /// </summary>
        internal static string LocalPath(string path)
        {
            if (null == path || '/' != Path.DirectorySeparatorChar || File.Exists(path) || Directory.Exists(path))
                return path;
            return path.Replace('\\', '/');
        }

        internal static string FileNameWithoutExtension(string path)
        {
            return Path.GetFileNameWithoutExtension(path.Replace('\\', '/'));
        }

        internal List<Element> AllElements()
        {
            return new List<Element>(this.Elements.Values);
        }

        internal int NextIdValue()
        {
            int max = 0;
            foreach (int id in this.Elements.Keys)
                max = Math.Max(max, id);
            return max + 1;
        }

        /// <summary>
        /// Adds a new element with a fresh id and the bound parameters of its category.
        /// </summary>
        internal T AddElement<T>(T element) where T : Element
        {
            element.Document = this;
            element.Id = new ElementId(this.NextIdValue());
            this.Elements.Add(element.Id.IntegerValue, element);
            this.ApplyBindings(element);
            return element;
        }

        internal BoundParameter FindBinding(string name)
        {
            return this.Bindings.Find(b => b.Definition.Name == name);
        }

        /// <summary>
        /// Gives the element every bound parameter of its category that it lacks (with no value).
        /// </summary>
        internal void ApplyBindings(Element element)
        {
            Category category = element.Category;
            if (null == category || element is ElementType)
                return;
            foreach (BoundParameter bound in this.Bindings)
            {
                if (bound.Categories.Contains((BuiltInCategory)category.Id.IntegerValue) && null == element.get_Parameter(bound.Definition.Name))
                    element.ParameterList.Add(new Parameter(bound.Definition, null));
            }
        }

        internal GraphicsStyle FindLineStyle(string name)
        {
            foreach (Element element in this.Elements.Values)
            {
                GraphicsStyle style = element as GraphicsStyle;
                if (null != style && style.Name == name)
                    return style;
            }
            return null;
        }

        /// <summary>
        /// A parameter bound to categories through ParameterBindings.
        /// </summary>
        internal class BoundParameter
        {
            public Definition Definition;
            public readonly List<BuiltInCategory> Categories = new List<BuiltInCategory>();
        }
    }
}
