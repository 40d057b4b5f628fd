using System.IO;
using Obmelia.Common;

namespace Obmelia.Platform
{
    // The platform's save-file store: files in the Saves folder of the persistent data path (no cloud)
    public static class Data
    {
        public static string Folder => Path.Combine(ObmeliaConst.ROOTDIRECTORY, "Saves");

        public static bool Write(string fileName, string contents)
        {
            try
            {
                Directory.CreateDirectory(Folder);
                File.WriteAllText(Path.Combine(Folder, fileName), contents);
                return true;
            }
            catch (IOException)
            {
                return false;
            }
        }

        public static string Read(string fileName)
        {
            var path = Path.Combine(Folder, fileName);
            return File.Exists(path) ? File.ReadAllText(path) : null;
        }
    }
}
