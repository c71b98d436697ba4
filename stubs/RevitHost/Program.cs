// Stand-in for Revit the host program: it does Revit's part for one add-in and no more. It reads the add-in
// manifest, starts the Application entry, prints the ribbon that OnStartup built, "clicks" one ribbon button or
// runs one manifest Command on a document file, shuts the application down and writes the document back.
namespace RevitHost
{
    using Autodesk.Revit.DB;
    using Autodesk.Revit.UI;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Reflection;
    using System.Xml;

    internal static class Program
    {
        private const string Usage = "usage: RevitHost <manifest.addin> <document file> [button name or command class]";

        /// <summary>
        /// Folders of the add-in assemblies loaded so far.
        /// </summary>
        private static readonly List<string> AddInFolders = new List<string>();

        [STAThread]
        private static int Main(string[] args)
        {
            // Mono's WCF client waits on the calling thread for a reply it posts to that thread's synchronization
            // context, so a service call from a dialog would hang; Revit on Windows has no such wait.
            System.Windows.Forms.WindowsFormsSynchronizationContext.AutoInstall = false;
            if (args.Length < 2 || args.Length > 3)
            {
                Console.Error.WriteLine(Usage);
                return 2;
            }
            string manifestPath = Path.GetFullPath(args[0]);
            string documentPath = Path.GetFullPath(args[1]);
            if (!File.Exists(manifestPath) || !File.Exists(documentPath))
            {
                Console.Error.WriteLine("no such file: " + (File.Exists(manifestPath) ? documentPath : manifestPath));
                Console.Error.WriteLine(Usage);
                return 2;
            }
            XmlDocument manifest = new XmlDocument();
            manifest.Load(manifestPath);
            string manifestFolder = Path.GetDirectoryName(manifestPath);
            XmlNode appEntry = manifest.SelectSingleNode("RevitAddIns/AddIn[@Type='Application']");
            if (null == appEntry)
            {
                Console.Error.WriteLine("the manifest has no AddIn of Type Application");
                return 2;
            }

            // Revit starts add-ins before any document is open.
            AppDomain.CurrentDomain.AssemblyResolve += ResolveFromAddInFolders;
            Assembly appAssembly = LoadAddInAssembly(AssemblyPath(manifestFolder, appEntry));
            IExternalApplication application = appAssembly.CreateInstance(Text(appEntry, "FullClassName")) as IExternalApplication;
            if (null == application)
            {
                Console.Error.WriteLine("no IExternalApplication class " + Text(appEntry, "FullClassName") + " in " + appAssembly.Location);
                return 2;
            }
            UIControlledApplication controlled = new UIControlledApplication();
            Result startup = application.OnStartup(controlled);
            PrintRibbon(controlled);
            Console.WriteLine("OnStartup: " + startup);

            Autodesk.Revit.ApplicationServices.Application app = new Autodesk.Revit.ApplicationServices.Application();
            UIApplication uiapp = new UIApplication(app);
            Document doc = uiapp.OpenAndActivateDocument(documentPath).Document;
            Console.WriteLine("Document: " + documentPath);

            int exitCode = 0;
            if (args.Length == 3)
            {
                string assemblyPath;
                string className;
                if (FindButton(controlled, args[2], out assemblyPath, out className)
                    || FindCommand(manifest, manifestFolder, args[2], out assemblyPath, out className))
                {
                    RunCommand(uiapp, assemblyPath, className);
                }
                else
                {
                    Console.Error.WriteLine("no ribbon button or manifest command named " + args[2]);
                    exitCode = 2;
                }
            }

            Console.WriteLine("OnShutdown: " + application.OnShutdown(controlled));
            if (0 == exitCode)
            {
                doc.Save();
                Console.WriteLine("Saved: " + documentPath);
            }
            return exitCode;
        }

        /// <summary>
        /// Creates the command class the way Revit does, from an assembly path and a class name, and executes it.
        /// </summary>
        private static void RunCommand(UIApplication uiapp, string assemblyPath, string className)
        {
            Console.WriteLine("Command: " + className + " (" + assemblyPath + ")");
            string message = string.Empty;
            Result result;
            try
            {
                IExternalCommand command = (IExternalCommand)LoadAddInAssembly(assemblyPath).CreateInstance(className);
                result = command.Execute(new ExternalCommandData(uiapp), ref message, new ElementSet());
            }
            catch (Exception ex)
            {
                // Revit reports an exception escaping Execute as a failed command.
                Console.WriteLine(ex);
                result = Result.Failed;
            }
            Console.WriteLine("Result: " + result);
            Console.WriteLine("Message: " + message);
        }

        private static Assembly LoadAddInAssembly(string path)
        {
            string folder = Path.GetDirectoryName(path);
            if (!AddInFolders.Contains(folder))
                AddInFolders.Add(folder);
            return Assembly.LoadFrom(path);
        }

        /// <summary>
        /// Like Revit, finds an assembly an add-in needs in the add-in's folder, whatever version was asked for
        /// (the add-in's resources name System.Resources.Extensions 4.0.0.0, its folder holds a later one).
        /// </summary>
        private static Assembly ResolveFromAddInFolders(object sender, ResolveEventArgs args)
        {
            string fileName = new AssemblyName(args.Name).Name + ".dll";
            foreach (string folder in AddInFolders)
            {
                string path = Path.Combine(folder, fileName);
                if (File.Exists(path))
                    return Assembly.LoadFrom(path);
            }
            return null;
        }

        private static void PrintRibbon(UIControlledApplication controlled)
        {
            foreach (string tab in controlled.TabNames)
            {
                Console.WriteLine("Tab " + tab);
                foreach (RibbonPanel panel in controlled.GetRibbonPanels(tab))
                {
                    Console.WriteLine("  Panel " + panel.Name);
                    foreach (RibbonItem item in panel.GetItems())
                    {
                        PushButton button = item as PushButton;
                        if (null != button)
                        {
                            Console.WriteLine("    Button " + button.ItemText + " | " + button.Name + " | " + button.ClassName
                                + " | icon " + (null != button.LargeImage ? "loaded" : "missing"));
                        }
                    }
                }
            }
        }

        private static bool FindButton(UIControlledApplication controlled, string name, out string assemblyPath, out string className)
        {
            foreach (string tab in controlled.TabNames)
            {
                foreach (RibbonPanel panel in controlled.GetRibbonPanels(tab))
                {
                    foreach (RibbonItem item in panel.GetItems())
                    {
                        PushButton button = item as PushButton;
                        if (null != button && button.Name == name)
                        {
                            assemblyPath = button.AssemblyName;
                            className = button.ClassName;
                            return true;
                        }
                    }
                }
            }
            assemblyPath = null;
            className = null;
            return false;
        }

        /// <summary>
        /// A manifest Command entry matches by its full class name or by the class name without namespace.
        /// </summary>
        private static bool FindCommand(XmlDocument manifest, string manifestFolder, string name, out string assemblyPath, out string className)
        {
            foreach (XmlNode entry in manifest.SelectNodes("RevitAddIns/AddIn[@Type='Command']"))
            {
                string fullClassName = Text(entry, "FullClassName");
                if (fullClassName == name || fullClassName.EndsWith("." + name, StringComparison.Ordinal))
                {
                    assemblyPath = AssemblyPath(manifestFolder, entry);
                    className = fullClassName;
                    return true;
                }
            }
            assemblyPath = null;
            className = null;
            return false;
        }

        /// <summary>
        /// The manifest's Assembly is relative to the manifest's folder (or absolute).
        /// </summary>
        private static string AssemblyPath(string manifestFolder, XmlNode entry)
        {
            return Path.GetFullPath(Path.Combine(manifestFolder, Text(entry, "Assembly").Replace('\\', Path.DirectorySeparatorChar)));
        }

        private static string Text(XmlNode entry, string name)
        {
            XmlNode node = entry.SelectSingleNode(name);
            return null == node ? string.Empty : node.InnerText.Trim();
        }
    }
}
