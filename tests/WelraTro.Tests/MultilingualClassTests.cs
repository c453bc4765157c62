using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using WelraTro;
using Xunit;

public class MultilingualClassTests
{
    static string SourceDir([CallerFilePath] string here = "")
    {
        return Path.Combine(Path.GetDirectoryName(here), "..", "..", "src");
    }

    [Fact]
    public void EveryMessageTheProgramAsksForHasAText()
    {
        // GetFiles searches only the top folder of src, so calls in subfolders are not checked.
        string code = string.Concat(Directory.GetFiles(SourceDir(), "*.cs").Select(File.ReadAllText));
        var errors = Regex.Matches(code, "GetErrorMsg\\(\"(\\w+)\"\\)").Select(m => m.Groups[1].Value).Distinct().ToList();
        // QuickMsgPopup codes are looked up in the GetTopMsg list.
        var tops = Regex.Matches(code, "(?:GetTopMsg|QuickMsgPopup)\\(\"(\\w+)\"").Select(m => m.Groups[1].Value).Distinct().ToList();

        // Guards against the patterns matching nothing and Assert.All passing on empty lists.
        Assert.NotEmpty(errors);
        Assert.NotEmpty(tops);
        Assert.All(errors, c => Assert.NotEqual("", MultilingualClass.ErrorClass.GetErrorMsg(c).Trim()));
        Assert.All(tops, c => Assert.NotEqual("", MultilingualClass.MultiLangClass.GetTopMsg(c).Trim()));
        Assert.Equal("Save to disk", MultilingualClass.MultiLangClass.GetTopMsg("0054"));
    }

    [Fact]
    public void UnknownCodesAndTheOtherListGiveNoText()
    {
        Assert.Equal("", MultilingualClass.ErrorClass.GetErrorMsg("9999"));
        // Codes are per list: "0054" is a top message but gives no error text.
        Assert.Equal("", MultilingualClass.ErrorClass.GetErrorMsg("0054"));
        Assert.Equal("", MultilingualClass.MultiLangClass.GetTopMsg("116"));
    }
}
