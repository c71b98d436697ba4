/*
 * Lets the tests act as the host would: Open copies a document file from the add-in folder to a
 * unique temp path and opens it through a new UIApplication, Run executes a command with an empty
 * message and element set, and the other helpers find sheets, elements on a view and title-block
 * values. Each Open makes a new application and document, so tests never share document state.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Autodesk.Revit.DB;
using Autodesk.Revit.UI;

namespace Revit.Archive.Tests
{
    /// <summary>Opens a copy of a document file as the host does and runs a command on it.</summary>
    internal static class Revit
    {
        /// <summary>
        /// Multiplying a document length by Balance gives millimetres, as Mm does; tests divide by
        /// it to turn millimetres back.
        /// </summary>
        public const double Balance = 304.7962962962963;

        public static string AddinFolder
        {
            get { return Path.GetDirectoryName(typeof(RevitHelper).Assembly.Location); }
        }

        public static ExternalCommandData Open(out Document doc, string file = "sample.rvt.xml")
        {
            // Opening a uniquely named copy leaves the fixture in the add-in folder unchanged.
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N") + ".rvt.xml");
            File.Copy(Path.Combine(AddinFolder, file), path);
            UIApplication uiapp = new UIApplication(new Autodesk.Revit.ApplicationServices.Application());
            doc = uiapp.OpenAndActivateDocument(path).Document;
            return new ExternalCommandData(uiapp);
        }

        public static Result Run(IExternalCommand command, ExternalCommandData data)
        {
            string message = "";
            // Any message the command sets is discarded.
            return command.Execute(data, ref message, new ElementSet());
        }

        public static List<T> OnView<T>(Document doc, View view) where T : Element
        {
            // Collecting on the view's id limits the results to that view's elements.
            return new FilteredElementCollector(doc, view.Id).ToElements().OfType<T>().ToList();
        }

        public static ViewSheet Sheet(Document doc, string number)
        {
            // First throws if no sheet has that number.
            return new FilteredElementCollector(doc).OfClass(typeof(ViewSheet)).ToElements().Cast<ViewSheet>().First(s => s.SheetNumber == number);
        }

        /// <summary>A title block parameter in millimetres, as the add-in reads it.</summary>
        public static double Mm(Element element, string name)
        {
            // Rounded to three places so comparisons with millimetre literals match exactly.
            return Math.Round(Convert.ToDouble(RevitHelper.GetParameterValue(element, name)) * Balance, 3);
        }
    }
}
