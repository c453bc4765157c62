/*
 * Collects a file-type suffix, three folder names with a leading backslash, and the prefab save
 * folder taken from Program.
 */
namespace WelraTro
{
    public static class ImageSourcePath
    {
        public const string PNG_TYPE = ".png";
        public const string FULL_RXF_TYPE = "\\RXF";
        public const string FULL_O3D_TYPE = "\\O3D";
        public const string FULL_XYZ_TYPE = "\\XYZ";
        public static readonly string PLANTAR_SAVE_PATH = Program.prefabFolderDir;
    }
}
