using WelraTro;
using Xunit;

public class TextDecodingTests
{
    [Fact]
    public void SelectedFolderNameIsTheLastFolderOrTheRoot()
    {
        Assert.Equal("Orders", TextDecoding.GetSelectedFolderName("/data/Orders"));
        // A trailing separator is ignored, and the root gives itself.
        Assert.Equal("Orders", TextDecoding.GetSelectedFolderName("/data/Orders/"));
        Assert.Equal("/", TextDecoding.GetSelectedFolderName("/"));
    }
}
