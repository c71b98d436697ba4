namespace Revit.Archive.Properties
{
    using System.Drawing;
    using System.Globalization;
    using System.Resources;

    /// <summary>
    /// Typed access to the images in Resource.resx (embedded as Revit.Archive.Properties.Resource.resources).
    /// </summary>
    public class Resource
    {
        private static ResourceManager resourceMan;
        private static CultureInfo resourceCulture;

        internal Resource()
        {
        }

        public static ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                {
                    resourceMan = new ResourceManager("Revit.Archive.Properties.Resource", typeof(Resource).Assembly);
                }
                return resourceMan;
            }
        }

        public static CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static Bitmap cad_login
        {
            get { return (Bitmap)ResourceManager.GetObject("cad_login", resourceCulture); }
        }

        public static Bitmap Folder
        {
            get { return (Bitmap)ResourceManager.GetObject("Folder", resourceCulture); }
        }

        public static Bitmap FTPDownload
        {
            get { return (Bitmap)ResourceManager.GetObject("FTPDownload", resourceCulture); }
        }

        public static Bitmap FTPUpload
        {
            get { return (Bitmap)ResourceManager.GetObject("FTPUpload", resourceCulture); }
        }
    }
}
