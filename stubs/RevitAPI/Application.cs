// Stands in for Revit's application object (Autodesk.Revit.ApplicationServices.Application): the creation factory,
// the shared-parameter file, and opening the stand-in's document files.
namespace Autodesk.Revit.ApplicationServices
{
    using System.IO;
    using Autodesk.Revit.DB;

    public class Application
    {
        public Application()
        {
            this.Create = new Autodesk.Revit.Creation.Application();
            this.SharedParametersFilename = string.Empty;
        }

        public Autodesk.Revit.Creation.Application Create { get; private set; }

        /// <summary>
        /// The shared-parameter file OpenSharedParameterFile reads.
        /// </summary>
        public string SharedParametersFilename { get; set; }

        /// <summary>
        /// Reads SharedParametersFilename (Revit's tab-separated format); null when it is not set or missing.
        /// </summary>
        public DefinitionFile OpenSharedParameterFile()
        {
            if (string.IsNullOrEmpty(this.SharedParametersFilename))
                return null;
            string path = Document.LocalPath(this.SharedParametersFilename);
            return File.Exists(path) ? DefinitionFile.Read(path) : null;
        }

        /// <summary>
        /// Loads a document file of the stand-in (XML, see stubs/sample.rvt.xml).
        /// </summary>
        public Document OpenDocumentFile(string fileName)
        {
            return Document.Open(fileName);
        }
    }
}
