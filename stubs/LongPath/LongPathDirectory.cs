// Stands in for the long-path file library's Microsoft.Win32.IO.LongPathDirectory, with only the members
// GarroRa's ExportDialog calls (Exists, Create). Mono on Linux has no MAX_PATH limit, so it goes through System.IO.
using System.IO;

namespace Microsoft.Win32.IO
{
    public static class LongPathDirectory
    {
        public static bool Exists(string path)
        {
            return Directory.Exists(path);
        }

        /// <summary>
        /// Creates the folder and every missing parent.
        /// </summary>
        public static void Create(string path)
        {
            Directory.CreateDirectory(path);
        }
    }
}
