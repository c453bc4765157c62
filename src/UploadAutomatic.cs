/*
 * Copies the current scan's prefab files, those named R, the scan number and an underscore, into
 * FootSettingInfo.SAVE_PATH and logs the outcome.
 */
using System;
using System.IO;

namespace WelraTro
{
    public static class UploadAutomatic
    {
        /// <summary>
        /// Returns true on failure and false on success; both "no matching files" and any exception
        /// count as failure.
        /// </summary>
        public static bool PrefabFileUpLoadAutomatically()
        {
            try
            {
                // For scan 12 the pattern matches R12_top.png but not R123_top.png, because the
                // underscore must follow the number.
                string[] files = Directory.GetFiles(Program.prefabFolderDir, "R" + FootSettingInfo.FixScanNo + "_*");
                if (files.Length == 0)
                {
                    Program.WriteLog("PreFab UpLoad Failed: no files of scan " + FootSettingInfo.FixScanNo);
                    return true;
                }

                Directory.CreateDirectory(FootSettingInfo.SAVE_PATH);
                foreach (string file in files)
                    File.Copy(file, Path.Combine(FootSettingInfo.SAVE_PATH, Path.GetFileName(file)), true);

                Program.WriteLog("PreFab UpLoad: " + files.Length + " files to " + FootSettingInfo.SAVE_PATH);
                return false;
            }
            catch (Exception ex)
            {
                Program.WriteLog("PreFab UpLoad Failed: " + ex.ToString());
                return true;
            }
        }
    }
}
