using System;
using System.IO;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;
using WelraTro;
using WelraTro.Helper;
using Xunit;

namespace WelraTro.Tests
{
    public class LanguageConverterTests
    {
        [Fact]
        public void ConvertReturnsTheShippedTextOfAnIndexAndEmptyForAnUnknownOne()
        {
            LanguageConverter converter = new LanguageConverter();

            Assert.Equal("Scan", converter.Convert(0));
            Assert.Equal("Convert", converter.Convert(3));
            // An index with no text gives an empty string, not an exception.
            Assert.Equal("", converter.Convert(23));
        }

        [Fact]
        public void EveryIndexTheProgramAsksForHasAText()
        {
            // CallerFilePath is fixed at compile time, so this finds src two folders above the
            // test folder. The test needs the source tree present.
            string src = Path.Combine(Path.GetDirectoryName(ThisFile()), "..", "..", "src");
            var indices = Directory.GetFiles(src, "*.cs")
                .SelectMany(f => Regex.Matches(File.ReadAllText(f), @"LanguageConverter\.Convert\((\d+)\)"))
                .Select(m => int.Parse(m.Groups[1].Value))
                .Concat(Enum.GetValues(typeof(LanguageConvertor.LanguageDictionaryList)).Cast<int>())
                .Distinct().ToList();
            LanguageConverter converter = new LanguageConverter();

            // The lower bound catches a regex that stops matching, which would otherwise pass with
            // only the enum values.
            Assert.True(indices.Count >= 162);
            Assert.DoesNotContain(indices, i => converter.Convert(i).Trim() == "");
        }

        private static string ThisFile([CallerFilePath] string path = "") => path;
    }
}
