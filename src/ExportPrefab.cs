/*
 * Writes a bitmap as a PNG into the prefab folder. The name is built from R, the fixed scan
 * number, an underscore, the given name and .png, so scan 12 with name top gives R12_top.png.
 */
using System.IO;
using System.Windows.Media.Imaging;

namespace WelraTro
{
    public static class ExportPrefab
    {
        public static void SaveImageFile(BitmapSource image, string name)
        {
            string path = Path.Combine(Program.prefabFolderDir, "R" + FootSettingInfo.FixScanNo + "_" + name + ImageSourcePath.PNG_TYPE);
            var encoder = new PngBitmapEncoder();
            encoder.Frames.Add(BitmapFrame.Create(image));
            // File.Create overwrites any existing file with that name.
            using (FileStream stream = File.Create(path))
                encoder.Save(stream);
        }
    }
}
