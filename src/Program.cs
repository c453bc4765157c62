/*
 * Resolves working folders under the application directory, creating each on the class's first
 * use, and appends timestamped lines to one log file per day.
 */
using System;
using System.IO;

namespace WelraTro
{
    public static class Program
    {
        public static readonly string CUSTOMER_FOLDER = Folder("Customer");
        public static readonly string ORDER_FOLDER = Folder("Order");
        public static readonly string prefabFolderDir = Folder("Prefab");
        public static readonly string DEFAULT_SCAN_ORDER_BASEPATH = ORDER_FOLDER;
        public static readonly string ORDER_NETWORK_DRIVE = @"Z:\";

        public static bool GB_bFootSave = false;
        public static bool GB_bSTLSave = false;

        /// <summary>
        /// Serialises log writes within this process, so concurrent calls do not open the file at
        /// the same time.
        /// </summary>
        private static readonly object logLock = new object();

        public static void WriteLog(string message)
        {
            lock (logLock)
            {
                // The file name is built from the current year, month and day, and each line is
                // prefixed with the time to the millisecond.
                string path = Path.Combine(Folder("Log"), "Log_" + DateTime.Now.ToString("yyyyMMdd") + ".txt");
                File.AppendAllText(path, DateTime.Now.ToString("HH:mm:ss.fff") + " " + message + Environment.NewLine);
            }
        }

        private static string Folder(string name)
        {
            string path = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, name);
            // CreateDirectory does nothing when the folder already exists, so repeated calls are
            // harmless.
            Directory.CreateDirectory(path);
            return path;
        }
    }
}
