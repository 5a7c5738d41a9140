using System.Collections.Generic;
using System.IO;

namespace LostPhotos
{
    public static class MimeTypeHelper
    {
        private static readonly Dictionary<string, string> MimeTypes = new Dictionary<string, string>
        {
            { ".jpg", "image/jpeg" },
            { ".jpeg", "image/jpeg" },
            { ".jpe", "image/jpeg" },
            { ".png", "image/png" },
            { ".gif", "image/gif" },
            { ".bmp", "image/bmp" },
            { ".tif", "image/tiff" },
            { ".tiff", "image/tiff" },
            { ".ico", "image/x-icon" },
            { ".xml", "text/xml" },
            { ".txt", "text/plain" }
        };

        /// <summary>
        /// The content type from the file name's extension. An unknown extension, such as the
        /// ".jpg-thumb" of a thumbnail, or none gives application/octet-stream.
        /// </summary>
        public static string GetMimeType(string path)
        {
            string mimeType;
            return MimeTypes.TryGetValue(Path.GetExtension(path).ToLowerInvariant(), out mimeType)
                       ? mimeType
                       : "application/octet-stream";
        }
    }
}
