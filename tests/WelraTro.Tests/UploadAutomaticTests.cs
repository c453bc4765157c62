using System.IO;
using WelraTro;
using Xunit;

public class UploadAutomaticTests
{
    static string Touch(string folder, string name)
    {
        string path = Path.Combine(folder, name);
        File.WriteAllText(path, name);
        return path;
    }

    [Fact]
    public void CopiesThisScansFilesToTheSaveFolder()
    {
        // Only files prefixed with R and this scan number are copied, so the R902 file must stay
        // behind.
        FootSettingInfo.FixScanNo = 901;
        // The Lab folder does not exist yet, so the method has to create it.
        FootSettingInfo.SAVE_PATH = Path.Combine(Directory.CreateTempSubdirectory("wt_up").FullName, "Lab");
        Touch(Program.prefabFolderDir, "R901_image_Dorsal.png");
        Touch(Program.prefabFolderDir, "R901_Left_HeelMark.png");
        Touch(Program.prefabFolderDir, "R902_image_Dorsal.png");

        // False means success here and true means failure.
        Assert.False(UploadAutomatic.PrefabFileUpLoadAutomatically());
        Assert.Equal("R901_image_Dorsal.png", File.ReadAllText(Path.Combine(FootSettingInfo.SAVE_PATH, "R901_image_Dorsal.png")));
        Assert.True(File.Exists(Path.Combine(FootSettingInfo.SAVE_PATH, "R901_Left_HeelMark.png")));
        Assert.False(File.Exists(Path.Combine(FootSettingInfo.SAVE_PATH, "R902_image_Dorsal.png")));
    }

    [Fact]
    public void FailsWithNoFilesOrAnUnwritableFolder()
    {
        string temp = Directory.CreateTempSubdirectory("wt_up").FullName;
        FootSettingInfo.SAVE_PATH = temp;
        FootSettingInfo.FixScanNo = 903;
        // Removes any file left from an earlier run so scan 903 has no files at all.
        File.Delete(Path.Combine(Program.prefabFolderDir, "R903_image_Toe.png"));
        Assert.True(UploadAutomatic.PrefabFileUpLoadAutomatically());
        Assert.Empty(Directory.GetFiles(temp));

        Touch(Program.prefabFolderDir, "R903_image_Toe.png");
        // Placing SAVE_PATH under a regular file makes the folder impossible to create. The
        // failure must show up in the Log folder under the app base directory.
        FootSettingInfo.SAVE_PATH = Path.Combine(Touch(temp, "not_a_folder"), "Lab");
        Assert.True(UploadAutomatic.PrefabFileUpLoadAutomatically());
        Assert.Contains("PreFab UpLoad Failed", string.Concat(System.Linq.Enumerable.Select(Directory.GetFiles(Path.Combine(System.AppContext.BaseDirectory, "Log")), File.ReadAllText)));
    }
}
