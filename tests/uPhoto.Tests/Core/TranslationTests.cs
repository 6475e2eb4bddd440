/*
 * Tests the translation helper TR: how a culture name picks one of the shipped languages, how a
 * translation text is parsed into keys and values, and what Translate returns when a key is
 * absent.
 */
using System.Collections.Generic;
using uPhoto;
using Xunit;

namespace uPhoto.Tests.Core
{
	// The language pick and the translation files that TR loads at start.
	public class TranslationTests
	{
		[Theory]
		[InlineData("pt-br", "pt-BR")]
		[InlineData("de-AT", "de")]
		[InlineData("zh-TW", "zh-Hans")]
		[InlineData("xx-YY", "en")]
		[InlineData("", "en")]
		public void GetLangMapsACultureToAShippedLanguage(string culture, string expected)
		{
			// Matching ignores case (pt-br), falls back to the base language (de-AT gives de), and
			// gives en for unknown or empty names.
			Assert.Equal(expected, TR.GetLang(culture));
		}

		[Fact]
		public void ParseTextReadsKeysCommentsAndBacktickValues()
		{
			var texts = new Dictionary<string, string>();
			// Trace: the # line is skipped; A.b splits at its first '=' and the later A.b is
			// ignored; the empty key and the line with no '=' are dropped; M's backtick value
			// spans lines with `` read as one `; E has an empty value.
			TR.ParseText("# comment = no\r\nA.b = one=two\n  A.b = later\n= dropped\nnoequals\nM = `line1\n it``s`\nE =", texts);
			Assert.Equal("one=two", texts["A.b"]);
			Assert.Equal("line1\n it`s", texts["M"]);
			Assert.Equal("", texts["E"]);
			Assert.Equal(3, texts.Count);
		}

		[Fact]
		public void MissingKeyFallsBackToTheCallersText()
		{
			// An absent key gives the fallback text passed in.
			Assert.Equal("Cancel", TR.Translate("No.such.key", "Cancel"));
			// Without a fallback, the key itself is returned.
			Assert.Equal("No.such.key", TR.Translate("No.such.key"));
		}
	}
}
