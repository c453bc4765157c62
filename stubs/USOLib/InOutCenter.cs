// Stand-in for USOLib's InOutCenter (order transmission): TransmitLocal copies the local orders into the hospital's local transmit folder.
using System;
using System.IO;

namespace USOLib.Types
{
    public static class InOutCenter
    {
        public static string OrderFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Order");
        public static string TransmitFolder = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Transmit");

        public static int TransmitLocal(string hospital)
        {
            int count = 0;
            foreach (string file in Directory.GetFiles(OrderFolder, "*", SearchOption.AllDirectories))
            {
                string target = Path.Combine(TransmitFolder, hospital, file.Substring(OrderFolder.Length).TrimStart('\\', '/'));
                if (File.Exists(target) && File.GetLastWriteTimeUtc(target) >= File.GetLastWriteTimeUtc(file))
                    continue;
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
                count++;
            }
            return count;
        }
    }
}
