// Stands in for Revit's UI API (RevitAPIUI.dll, namespace Autodesk.Revit.UI): the command and application
// interfaces, the UI application and document, and the ribbon (tabs, panels, push buttons).
namespace Autodesk.Revit.UI
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using Autodesk.Revit.DB;

    public enum Result
    {
        Failed = -1,
        Succeeded = 0,
        Cancelled = 1,
    }

    /// <summary>
    /// A command Revit runs when a button is clicked.
    /// </summary>
    public interface IExternalCommand
    {
        Result Execute(ExternalCommandData commandData, ref string message, ElementSet elements);
    }

    /// <summary>
    /// An add-in's entry point, started and shut down with Revit.
    /// </summary>
    public interface IExternalApplication
    {
        Result OnStartup(UIControlledApplication application);

        Result OnShutdown(UIControlledApplication application);
    }

    /// <summary>
    /// What a command is given.
    /// </summary>
    public class ExternalCommandData
    {
        public ExternalCommandData(UIApplication application)
        {
            this.Application = application;
        }

        public UIApplication Application { get; private set; }
    }

    /// <summary>
    /// The running Revit with its active document.
    /// </summary>
    public class UIApplication
    {
        public UIApplication(Autodesk.Revit.ApplicationServices.Application application)
        {
            if (null == application)
                throw new Autodesk.Revit.Exceptions.ArgumentException("application is null");
            this.Application = application;
        }

        public Autodesk.Revit.ApplicationServices.Application Application { get; private set; }

        /// <summary>
        /// The document shown, or null when none is open.
        /// </summary>
        public UIDocument ActiveUIDocument { get; private set; }

        /// <summary>
        /// Opens a document file and makes it the active document.
        /// </summary>
        public UIDocument OpenAndActivateDocument(string fileName)
        {
            this.ActiveUIDocument = new UIDocument(this.Application.OpenDocumentFile(fileName));
            return this.ActiveUIDocument;
        }
    }

    /// <summary>
    /// A document as shown.
    /// </summary>
    public class UIDocument
    {
        public UIDocument(Document document)
        {
            if (null == document)
                throw new Autodesk.Revit.Exceptions.ArgumentException("document is null");
            this.Document = document;
        }

        public Document Document { get; private set; }
    }

    /// <summary>
    /// What an add-in application is given at start-up: the ribbon.
    /// </summary>
    public class UIControlledApplication
    {
        private readonly List<string> tabs = new List<string>();
        private readonly Dictionary<string, List<RibbonPanel>> panels = new Dictionary<string, List<RibbonPanel>>();

        public UIControlledApplication()
        {
        }

        /// <summary>
        /// The add-in tabs made so far, in order (stand-in only, so the host can show the ribbon).
        /// </summary>
        public ReadOnlyCollection<string> TabNames
        {
            get { return this.tabs.AsReadOnly(); }
        }

        /// <summary>
        /// Throws Autodesk.Revit.Exceptions.ArgumentException when the tab exists.
        /// </summary>
        public void CreateRibbonTab(string tabName)
        {
            if (string.IsNullOrEmpty(tabName))
                throw new Autodesk.Revit.Exceptions.ArgumentException("tabName is empty");
            if (this.tabs.Contains(tabName))
                throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " already exists.");
            this.tabs.Add(tabName);
            this.panels.Add(tabName, new List<RibbonPanel>());
        }

        /// <summary>
        /// A new panel on the tab; throws when the tab is missing or has a panel of that name.
        /// </summary>
        public RibbonPanel CreateRibbonPanel(string tabName, string panelName)
        {
            List<RibbonPanel> list;
            if (null == tabName || !this.panels.TryGetValue(tabName, out list))
                throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " does not exist.");
            if (string.IsNullOrEmpty(panelName) || list.Exists(p => p.Name == panelName))
                throw new Autodesk.Revit.Exceptions.ArgumentException("Panel " + panelName + " is empty or exists already on tab " + tabName + ".");
            RibbonPanel panel = new RibbonPanel(panelName);
            list.Add(panel);
            return panel;
        }

        public List<RibbonPanel> GetRibbonPanels(string tabName)
        {
            List<RibbonPanel> list;
            if (null == tabName || !this.panels.TryGetValue(tabName, out list))
                throw new Autodesk.Revit.Exceptions.ArgumentException("Tab " + tabName + " does not exist.");
            return new List<RibbonPanel>(list);
        }
    }

    /// <summary>
    /// A panel of a ribbon tab.
    /// </summary>
    public class RibbonPanel
    {
        private readonly List<RibbonItem> items = new List<RibbonItem>();

        internal RibbonPanel(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }

        /// <summary>
        /// Adds a button; throws when the panel has an item of that name.
        /// </summary>
        public RibbonItem AddItem(RibbonItemData itemData)
        {
            PushButtonData data = itemData as PushButtonData;
            if (null == data)
                throw new Autodesk.Revit.Exceptions.ArgumentException("the stand-in ribbon holds push buttons only");
            if (this.items.Exists(i => i.Name == data.Name))
                throw new Autodesk.Revit.Exceptions.ArgumentException("Panel " + this.Name + " has an item named " + data.Name + " already.");
            PushButton button = new PushButton(data);
            this.items.Add(button);
            return button;
        }

        public IList<RibbonItem> GetItems()
        {
            return new List<RibbonItem>(this.items);
        }
    }

    /// <summary>
    /// What a ribbon item is made from.
    /// </summary>
    public abstract class RibbonItemData
    {
        internal RibbonItemData(string name)
        {
            this.Name = name;
        }

        public string Name { get; private set; }
    }

    /// <summary>
    /// A push button's name, text and command (assembly path and class name).
    /// </summary>
    public class PushButtonData : RibbonItemData
    {
        public PushButtonData(string name, string text, string assemblyName, string className)
            : base(name)
        {
            if (string.IsNullOrEmpty(name))
                throw new Autodesk.Revit.Exceptions.ArgumentException("name is empty");
            this.Text = text;
            this.AssemblyName = assemblyName;
            this.ClassName = className;
        }

        public string Text { get; set; }

        public string AssemblyName { get; set; }

        public string ClassName { get; set; }
    }

    /// <summary>
    /// An item on a panel.
    /// </summary>
    public abstract class RibbonItem
    {
        internal RibbonItem(string name, string itemText)
        {
            this.Name = name;
            this.ItemText = itemText;
        }

        public string Name { get; private set; }

        public string ItemText { get; set; }
    }

    /// <summary>
    /// A button that runs a command class.
    /// </summary>
    public class PushButton : RibbonItem
    {
        internal PushButton(PushButtonData data)
            : base(data.Name, data.Text)
        {
            this.AssemblyName = data.AssemblyName;
            this.ClassName = data.ClassName;
        }

        public string AssemblyName { get; private set; }

        public string ClassName { get; private set; }

        public System.Windows.Media.ImageSource LargeImage { get; set; }
    }
}
