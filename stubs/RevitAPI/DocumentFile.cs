// Stands in for Revit's .rvt file: the stand-in keeps a document in a plain UTF-8 XML file a user can read and write.
//
// <Document>
//   <LineStyles Color="0,0,0">                         the Lines category (its colour) and its subcategories
//     <LineStyle Id="11" Name="条码细线" Color="0,0,0" />
//   </LineStyles>
//   <ProjectInformation Id="1"> <Parameter Name="项目名称" Type="String" Value="..." /> </ProjectInformation>
//   <TextNoteTypes> <TextNoteType Id="21" Name="..."> <Parameter Name="文字大小" Type="Double" Value="0.0082" /> ...
//   <Families> <Family Id="31" SymbolId="32" Name="file name" Category="OST_TitleBlocks"> <Parameter .../> ...
//   <ParameterBindings> <Binding Name="图号" Type="String" Guid="..." Categories="OST_Sheets" /> ...
//   <Views> <View Id="201" Name="..." Active="true"> owned elements </View> ...
//   <Sheets> <Sheet Id="101" Number="A-01" Name="..." Active="true"> <Parameter .../> owned elements </Sheet> ...
//   <PrintSettings> <PrintSetting Id="51" Name="..." Paper="PDF_A1" PaperSides="600,847" PageOrientation="..." .../>
// </Document>
//
// Owned elements (inside their view):
//   <FamilyInstance Id="41" Symbol="family name" Location="x,y,z"> <Parameter .../> </FamilyInstance>
//   <DetailLine Id="42" LineStyle="条码细线" Start="x,y,z" End="x,y,z" />
//   <TextNote Id="43" Type="text note type name" Origin="x,y,z" BaseDirection="x,y,z" UpDirection="x,y,z" Width="0.1"
//             Align="TEF_ALIGN_LEFT" Text="..." />
//   <Group Id="44" Name="详图组 1" Members="42 43" />
// A parameter: Type is String, Double, Integer or ElementId; no Value attribute means "no value". Lengths are in
// feet, as in Revit. An Id may be left out in a hand-written file; the reader then gives the element a new one.
namespace Autodesk.Revit.DB
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Xml.Linq;

    internal static class DocumentFile
    {
        private const string TextSizeName = "文字大小";

        /// <summary>
        /// Fills the document from the file's root element. Elements already in the document (a transaction being
        /// rolled back) keep their objects when the file has an element of the same id and class.
        /// </summary>
        internal static void Read(Document document, XElement root)
        {
            if (null == root || root.Name != "Document")
                throw new InvalidDataException("the root element of a document file must be <Document>");
            Reader reader = new Reader(document, root);
            reader.Run();
        }

        internal static XElement Write(Document document)
        {
            XElement root = new XElement("Document");
            Category lines = document.Settings.Categories[BuiltInCategory.OST_Lines];
            XElement lineStyles = new XElement("LineStyles", new XAttribute("Color", ColorText(lines.LineColor)));
            List<Element> all = document.AllElements();
            foreach (Element element in all)
            {
                GraphicsStyle style = element as GraphicsStyle;
                if (null != style)
                {
                    lineStyles.Add(new XElement("LineStyle", IdAttribute(style), new XAttribute("Name", style.Name),
                        new XAttribute("Color", ColorText(style.GraphicsStyleCategory.LineColor))));
                }
            }
            root.Add(lineStyles);

            foreach (Element element in all)
            {
                if (element is ProjectInfo)
                    root.Add(WithParameters(new XElement("ProjectInformation", IdAttribute(element)), element));
            }

            XElement textNoteTypes = new XElement("TextNoteTypes");
            XElement families = new XElement("Families");
            XElement views = new XElement("Views");
            XElement sheets = new XElement("Sheets");
            XElement printSettings = new XElement("PrintSettings");
            foreach (Element element in all)
            {
                if (element is TextNoteType)
                {
                    textNoteTypes.Add(WithParameters(new XElement("TextNoteType", IdAttribute(element), new XAttribute("Name", element.Name)), element));
                }
                else if (element is FamilySymbol)
                {
                    FamilySymbol symbol = (FamilySymbol)element;
                    XElement family = new XElement("Family", IdAttribute(symbol.Family), new XAttribute("SymbolId", symbol.Id.IntegerValue),
                        new XAttribute("Name", symbol.Family.Name), new XAttribute("Category", symbol.Family.FamilyBuiltInCategory.ToString()));
                    foreach (Parameter parameter in symbol.Family.InstanceParameters)
                        family.Add(ParameterElement(parameter));
                    families.Add(family);
                }
                else if (element is View)
                {
                    XElement view;
                    ViewSheet sheet = element as ViewSheet;
                    if (null != sheet)
                    {
                        view = new XElement("Sheet", IdAttribute(sheet), new XAttribute("Number", sheet.SheetNumber), new XAttribute("Name", sheet.Name));
                        sheets.Add(view);
                    }
                    else
                    {
                        view = new XElement("View", IdAttribute(element), new XAttribute("Name", element.Name));
                        views.Add(view);
                    }
                    if (element == document.ActiveView)
                        view.Add(new XAttribute("Active", "true"));
                    WithParameters(view, element);
                    foreach (Element owned in all)
                    {
                        if (owned.OwnerViewId == element.Id)
                            view.Add(OwnedElement(owned));
                    }
                }
                else if (element is PrintSetting)
                {
                    XElement setting = new XElement("PrintSetting", IdAttribute(element), new XAttribute("Name", element.Name));
                    ((PrintSetting)element).PrintParameters.Write(setting);
                    printSettings.Add(setting);
                }
            }
            root.Add(textNoteTypes, families);

            XElement bindings = new XElement("ParameterBindings");
            foreach (Document.BoundParameter bound in document.Bindings)
            {
                XElement binding = new XElement("Binding", new XAttribute("Name", bound.Definition.Name),
                    new XAttribute("Type", bound.Definition.StorageType.ToString()));
                ExternalDefinition external = bound.Definition as ExternalDefinition;
                if (null != external)
                    binding.Add(new XAttribute("Guid", external.GUID.ToString()));
                binding.Add(new XAttribute("Categories", string.Join(" ", bound.Categories)));
                bindings.Add(binding);
            }
            root.Add(bindings, views, sheets, printSettings);
            return root;
        }

        private static XElement OwnedElement(Element element)
        {
            FamilyInstance instance = element as FamilyInstance;
            if (null != instance)
            {
                return WithParameters(new XElement("FamilyInstance", IdAttribute(instance), new XAttribute("Symbol", instance.Symbol.Name),
                    new XAttribute("Location", PointText(instance.Point.Point))), instance);
            }
            DetailLine line = element as DetailLine;
            if (null != line)
            {
                return new XElement("DetailLine", IdAttribute(line), new XAttribute("LineStyle", null == line.LineStyle ? string.Empty : line.LineStyle.Name),
                    new XAttribute("Start", PointText(line.GeometryCurve.GetEndPoint(0))), new XAttribute("End", PointText(line.GeometryCurve.GetEndPoint(1))));
            }
            TextNote note = element as TextNote;
            if (null != note)
            {
                return new XElement("TextNote", IdAttribute(note), new XAttribute("Type", note.TextNoteType.Name),
                    new XAttribute("Origin", PointText(note.Coord)), new XAttribute("BaseDirection", PointText(note.BaseDirection)),
                    new XAttribute("UpDirection", PointText(note.UpDirection)), new XAttribute("Width", NumberText(note.Width)),
                    new XAttribute("Align", note.Align.ToString()), new XAttribute("Text", note.Text ?? string.Empty));
            }
            Group group = element as Group;
            if (null != group)
            {
                return new XElement("Group", IdAttribute(group), new XAttribute("Name", group.Name),
                    new XAttribute("Members", string.Join(" ", group.Members)));
            }
            // Revit saves any element a view owns; this writer can hold only family instances,
            // detail lines, text notes and groups, and throws for any other kind.
            throw new InvalidOperationException("the document file cannot hold a view-owned " + element.GetType().Name);
        }

        private static XElement WithParameters(XElement node, Element element)
        {
            foreach (Parameter parameter in element.ParameterList)
            {
                // Only parameters that are not built-in are written, so built-in parameter values
                // are not saved to the file, while Revit saves them in the .rvt.
                if (BuiltInParameter.INVALID == parameter.BuiltIn)
                    node.Add(ParameterElement(parameter));
            }
            return node;
        }

        private static XElement ParameterElement(Parameter parameter)
        {
            XElement node = new XElement("Parameter", new XAttribute("Name", parameter.Definition.Name),
                new XAttribute("Type", parameter.StorageType.ToString()));
            if (parameter.HasValue)
                node.Add(new XAttribute("Value", parameter.ValueText));
            return node;
        }

        private static XAttribute IdAttribute(Element element)
        {
            return new XAttribute("Id", element.Id.IntegerValue);
        }

        internal static string NumberText(double value)
        {
            return value.ToString("R", CultureInfo.InvariantCulture);
        }

        private static string PointText(XYZ point)
        {
            return NumberText(point.X) + "," + NumberText(point.Y) + "," + NumberText(point.Z);
        }

        private static string ColorText(Color color)
        {
            return color.Red + "," + color.Green + "," + color.Blue;
        }

        /// <summary>
        /// Reads one file into a document.
        /// </summary>
        private class Reader
        {
            private readonly Document document;
            private readonly XElement root;
            private readonly Dictionary<int, Element> old;
            private int nextId = 1;

            public Reader(Document document, XElement root)
            {
                this.document = document;
                this.root = root;
                this.old = new Dictionary<int, Element>(document.Elements);
            }

            public void Run()
            {
                this.document.Elements.Clear();
                this.document.Bindings.Clear();
                // nextId starts one past the highest Id or SymbolId anywhere in the file. With ids
                // 11, 21 and 101, for example, it is 102, so elements written without an Id get
                // 102, 103 and so on and cannot clash with ids in the file.
                foreach (XElement node in this.root.Descendants())
                {
                    foreach (string name in new[] { "Id", "SymbolId" })
                    {
                        if (null != node.Attribute(name))
                            this.nextId = Math.Max(this.nextId, Int(node, name) + 1);
                    }
                }

                this.ReadLineStyles(this.root.Element("LineStyles"));

                XElement projectNode = this.root.Element("ProjectInformation");
                ProjectInfo project = this.Take(projectNode, "Id", () => new ProjectInfo());
                this.ReadParameters(projectNode, project.ParameterList);

                foreach (XElement node in Children(this.root, "TextNoteTypes", "TextNoteType"))
                {
                    TextNoteType type = this.Take(node, "Id", () => new TextNoteType());
                    type.SetName(Text(node, "Name"));
                    this.ReadParameters(node, type.ParameterList);
                    if (null == type.get_Parameter(TextSizeName))
                        type.ParameterList.Add(new Parameter(TextSizeName, StorageType.Double, 2.5 / 304.8));
                }

                foreach (XElement node in Children(this.root, "Families", "Family"))
                {
                    Family family = this.Take(node, "Id", () => new Family());
                    family.SetName(Text(node, "Name"));
                    family.FamilyBuiltInCategory = (BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), Text(node, "Category"));
                    family.InstanceParameters.Clear();
                    this.ReadParameters(node, family.InstanceParameters);
                    FamilySymbol symbol = this.Take(node, "SymbolId", () => new FamilySymbol());
                    symbol.Family = family;
                }

                foreach (XElement node in Children(this.root, "ParameterBindings", "Binding"))
                {
                    Document.BoundParameter bound = new Document.BoundParameter();
                    StorageType storageType = null == node.Attribute("Type") ? StorageType.String : (StorageType)Enum.Parse(typeof(StorageType), Text(node, "Type"));
                    bound.Definition = null == node.Attribute("Guid")
                        ? new Definition(Text(node, "Name"), storageType)
                        : new ExternalDefinition(Text(node, "Name"), storageType, new Guid(Text(node, "Guid")));
                    foreach (string category in Text(node, "Categories").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                        bound.Categories.Add((BuiltInCategory)Enum.Parse(typeof(BuiltInCategory), category));
                    this.document.Bindings.Add(bound);
                }

                View active = null;
                View first = null;
                // Sheets are read before plain views, so a sheet comes first when no node has
                // Active="true".
                List<XElement> viewNodes = new List<XElement>(Children(this.root, "Sheets", "Sheet"));
                viewNodes.AddRange(Children(this.root, "Views", "View"));
                foreach (XElement node in viewNodes)
                {
                    View view;
                    if (node.Name == "Sheet")
                    {
                        ViewSheet sheet = this.Take(node, "Id", () => new ViewSheet());
                        sheet.SetNumber(Text(node, "Number"));
                        view = sheet;
                    }
                    else
                    {
                        view = this.Take(node, "Id", () => new View());
                    }
                    view.SetName(Text(node, "Name"));
                    this.ReadParameters(node, view.ParameterList);
                    if (null == first)
                        first = view;
                    if ("true" == (string)node.Attribute("Active"))
                        active = view;
                    foreach (XElement owned in node.Elements())
                    {
                        if (owned.Name != "Parameter")
                            this.ReadOwned(owned, view);
                    }
                }

                foreach (XElement node in Children(this.root, "PrintSettings", "PrintSetting"))
                {
                    PrintSetting setting = this.Take(node, "Id", () => new PrintSetting());
                    setting.SetName(Text(node, "Name"));
                    setting.PrintParameters.Read(node);
                }

                foreach (Element element in this.document.AllElements())
                    this.document.ApplyBindings(element);
                // When no view is marked Active="true", the first sheet or view read becomes
                // active; with no views at all, ActiveView is null.
                this.document.ActiveView = active ?? first;
            }

            private void ReadLineStyles(XElement node)
            {
                Category lines = this.document.Settings.Categories[BuiltInCategory.OST_Lines];
                List<Category> previous = new List<Category>(lines.SubCategories.Items);
                lines.SubCategories.Items.Clear();
                if (null == node)
                    return;
                if (null != node.Attribute("Color"))
                    lines.LineColor = ParseColor(Text(node, "Color"));
                foreach (XElement styleNode in node.Elements("LineStyle"))
                {
                    GraphicsStyle style = this.Take(styleNode, "Id", () => new GraphicsStyle());
                    string name = Text(styleNode, "Name");
                    Category sub = previous.Find(c => c.Name == name) ?? new Category(style.Id, name, lines);
                    sub.Id = style.Id;
                    sub.LineColor = null == styleNode.Attribute("Color") ? new Color(0, 0, 0) : ParseColor(Text(styleNode, "Color"));
                    lines.SubCategories.Items.Add(sub);
                    style.GraphicsStyleCategory = sub;
                }
            }

            private void ReadOwned(XElement node, View view)
            {
                Element element;
                switch (node.Name.LocalName)
                {
                    case "FamilyInstance":
                        FamilyInstance instance = this.Take(node, "Id", () => new FamilyInstance());
                        instance.Symbol = this.FindSymbol(Text(node, "Symbol"));
                        instance.Point = new LocationPoint(ParsePoint(Text(node, "Location")));
                        this.ReadParameters(node, instance.ParameterList);
                        element = instance;
                        break;
                    case "DetailLine":
                        DetailLine line = this.Take(node, "Id", () => new DetailLine());
                        line.GeometryCurve = new Line(ParsePoint(Text(node, "Start")), ParsePoint(Text(node, "End")), true);
                        GraphicsStyle style = this.document.FindLineStyle(Text(node, "LineStyle"));
                        // Revit would not let a detail line name a style that is missing. Here an
                        // unknown LineStyle name makes reading the file throw.
                        if (null == style)
                            throw new InvalidDataException("detail line " + line.Id + ": no line style named " + Text(node, "LineStyle"));
                        line.SetLineStyle(style);
                        line.Category = this.document.Settings.Categories[BuiltInCategory.OST_Lines];
                        element = line;
                        break;
                    case "TextNote":
                        TextNote note = this.Take(node, "Id", () => new TextNote());
                        note.TextNoteType = this.FindTextNoteType(Text(node, "Type"));
                        note.Coord = ParsePoint(Text(node, "Origin"));
                        note.BaseDirection = null == node.Attribute("BaseDirection") ? new XYZ(1, 0, 0) : ParsePoint(Text(node, "BaseDirection"));
                        note.UpDirection = null == node.Attribute("UpDirection") ? new XYZ(0, 1, 0) : ParsePoint(Text(node, "UpDirection"));
                        note.Width = null == node.Attribute("Width") ? 0 : double.Parse(Text(node, "Width"), CultureInfo.InvariantCulture);
                        note.Align = null == node.Attribute("Align") ? TextAlignFlags.TEF_ALIGN_LEFT : (TextAlignFlags)Enum.Parse(typeof(TextAlignFlags), Text(node, "Align"));
                        note.Text = Text(node, "Text");
                        note.Category = this.document.Settings.Categories[BuiltInCategory.OST_TextNotes];
                        element = note;
                        break;
                    case "Group":
                        Group group = this.Take(node, "Id", () => new Group());
                        group.SetName(Text(node, "Name"));
                        group.Members.Clear();
                        foreach (string id in Text(node, "Members").Split(new[] { ' ', ',' }, StringSplitOptions.RemoveEmptyEntries))
                            group.Members.Add(new ElementId(int.Parse(id, CultureInfo.InvariantCulture)));
                        group.Category = this.document.Settings.Categories[BuiltInCategory.OST_IOSDetailGroups];
                        element = group;
                        break;
                    default:
                        throw new InvalidDataException("a view cannot hold <" + node.Name + ">");
                }
                element.OwnerViewId = view.Id;
            }

            private FamilySymbol FindSymbol(string name)
            {
                foreach (Element element in this.document.Elements.Values)
                {
                    if (element is FamilySymbol && element.Name == name)
                        return (FamilySymbol)element;
                }
                throw new InvalidDataException("no family named " + name + " in <Families>");
            }

            private TextNoteType FindTextNoteType(string name)
            {
                foreach (Element element in this.document.Elements.Values)
                {
                    if (element is TextNoteType && element.Name == name)
                        return (TextNoteType)element;
                }
                throw new InvalidDataException("no text note type named " + name + " in <TextNoteTypes>");
            }

            /// <summary>
            /// The element with the node's id: the object already there when of the same class, else a new one.
            /// </summary>
            private T Take<T>(XElement node, string idAttribute, Func<T> make) where T : Element
            {
                // An element without the id attribute takes the next free id from nextId. An id
                // that is already in the document, such as an Id reused by another node or an Id
                // equal to a family's SymbolId, throws instead of replacing the earlier element.
                int id = null == node || null == node.Attribute(idAttribute) ? this.nextId++ : Int(node, idAttribute);
                if (this.document.Elements.ContainsKey(id))
                    throw new InvalidDataException("element id " + id + " is used twice");
                Element existing;
                // An object from before the read is kept only when its class matches exactly. A
                // View id that now holds a Sheet, for example, gets a new object.
                T element = this.old.TryGetValue(id, out existing) && existing.GetType() == typeof(T) ? (T)existing : make();
                // The earlier object's parameters that are not built-in are removed first, because
                // ReadParameters adds them again from the file and would otherwise double them.
                element.ParameterList.RemoveAll(p => BuiltInParameter.INVALID == p.BuiltIn);
                element.Document = this.document;
                element.Id = new ElementId(id);
                element.OwnerViewId = ElementId.InvalidElementId;
                if (typeof(T) == typeof(ViewSheet))
                    element.Category = this.document.Settings.Categories[BuiltInCategory.OST_Sheets];
                else if (typeof(T) == typeof(View))
                    element.Category = this.document.Settings.Categories[BuiltInCategory.OST_Views];
                else if (typeof(T) == typeof(ProjectInfo))
                    element.Category = this.document.Settings.Categories[BuiltInCategory.OST_ProjectInformation];
                this.document.Elements.Add(id, element);
                return element;
            }

            private void ReadParameters(XElement node, List<Parameter> into)
            {
                if (null == node)
                    return;
                foreach (XElement parameter in node.Elements("Parameter"))
                {
                    StorageType storageType = null == parameter.Attribute("Type") ? StorageType.String : (StorageType)Enum.Parse(typeof(StorageType), Text(parameter, "Type"));
                    XAttribute value = parameter.Attribute("Value");
                    into.Add(new Parameter(Text(parameter, "Name"), storageType, Parameter.ParseValue(storageType, null == value ? null : value.Value)));
                }
            }

            private static IEnumerable<XElement> Children(XElement root, string listName, string itemName)
            {
                XElement list = root.Element(listName);
                return null == list ? new XElement[0] : list.Elements(itemName);
            }

            private static string Text(XElement node, string attribute)
            {
                XAttribute a = node.Attribute(attribute);
                if (null == a)
                    throw new InvalidDataException("<" + node.Name + "> lacks the attribute " + attribute);
                return a.Value;
            }

            private static int Int(XElement node, string attribute)
            {
                return int.Parse(Text(node, attribute), CultureInfo.InvariantCulture);
            }

            private static XYZ ParsePoint(string text)
            {
                string[] parts = text.Split(',');
                if (3 != parts.Length)
                    throw new InvalidDataException("a point is written x,y,z: " + text);
                return new XYZ(double.Parse(parts[0], CultureInfo.InvariantCulture), double.Parse(parts[1], CultureInfo.InvariantCulture),
                    double.Parse(parts[2], CultureInfo.InvariantCulture));
            }

            private static Color ParseColor(string text)
            {
                string[] parts = text.Split(',');
                if (3 != parts.Length)
                    throw new InvalidDataException("a colour is written r,g,b: " + text);
                return new Color(byte.Parse(parts[0].Trim()), byte.Parse(parts[1].Trim()), byte.Parse(parts[2].Trim()));
            }
        }
    }
}
