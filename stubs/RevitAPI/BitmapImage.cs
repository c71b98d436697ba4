// Stands in for WPF's image types (System.Windows.Media.ImageSource, System.Windows.Media.Imaging.BitmapImage) that
// Revit's PushButton.LargeImage takes; WPF does not exist under Mono. The image file is read; a missing file throws.
namespace System.Windows.Media
{
    /// <summary>
    /// An image a ribbon button shows.
    /// </summary>
    public abstract class ImageSource
    {
    }
}

namespace System.Windows.Media.Imaging
{
    using System.IO;

    /// <summary>
    /// An image read from a file.
    /// </summary>
    public class BitmapImage : ImageSource
    {
        /// <summary>
        /// Reads the file at the URI's local path (a backslash in it counts as a folder separator too); throws
        /// FileNotFoundException when there is no such file.
        /// </summary>
        public BitmapImage(Uri uriSource)
        {
            if (null == uriSource)
                throw new ArgumentNullException("uriSource");
            string path = uriSource.IsAbsoluteUri ? uriSource.LocalPath : uriSource.OriginalString;
            if (!File.Exists(path) && File.Exists(path.Replace('\\', '/')))
                path = path.Replace('\\', '/');
            if (!File.Exists(path))
                throw new FileNotFoundException("Could not find file '" + path + "'.", path);
            this.UriSource = uriSource;
            this.Bytes = File.ReadAllBytes(path);
        }

        public Uri UriSource { get; private set; }

        internal byte[] Bytes { get; private set; }
    }
}
