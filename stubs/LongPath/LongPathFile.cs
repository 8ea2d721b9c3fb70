// Stands in for the long-path file library's Microsoft.Win32.IO.LongPathFile, with only the members
// GarroRa's ExportDialog calls (Exists, Move). Mono on Linux has no MAX_PATH limit, so it goes through System.IO.
using System.IO;

namespace Microsoft.Win32.IO
{
    public static class LongPathFile
    {
        public static bool Exists(string path)
        {
            return File.Exists(path);
        }

        /// <summary>
        /// Moves a file; throws when the destination already exists.
        /// </summary>
        public static void Move(string sourcePath, string destinationPath)
        {
            File.Move(sourcePath, destinationPath);
        }
    }
}
