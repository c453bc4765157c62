/*
 * Returns the last folder name of a path, ignoring trailing slashes. C:\Scans\ gives Scans, while
 * a bare root such as C:\ has no name and comes back unchanged.
 */
using System.IO;

namespace WelraTro
{
    public static class TextDecoding
    {
        public static string GetSelectedFolderName(string path)
        {
            string name = Path.GetFileName(path.TrimEnd('\\', '/'));
            return name == "" ? path : name;
        }
    }
}
