/*
 * Tests of key building. Normalize turns a name into an upper-case key with underscores between
 * words and numbers, and Get joins a prefix and a name with a double underscore.
 */
using System.Globalization;

using MELDEMEX.Localization.Contracts.Helpers;

using Xunit;

namespace MELDEMEX.Localization.Contracts.Tests
{
	public class LocalizationKeyHelperTests
	{
		/// <summary>
		/// item2Count splits into item, 2 and Count to give ITEM_2_COUNT. In "a - b" the spaces and
		/// hyphen collapse into one underscore. HTMLParser stays one word.
		/// </summary>
		[Theory]
		[InlineData("item2Count", "ITEM_2_COUNT")]
		[InlineData("a - b", "A_B")]
		[InlineData("HTMLParser", "HTMLPARSER")]
		public void Normalize_SplitsWordsAndNumbersAndCollapsesSeparators(string key, string expected)
		{
			Assert.Equal(expected, LocalizationKeyHelper.Normalize(key));
		}

		[Fact]
		public void Normalize_TurkishThreadCulture_KeepsLatinI()
		{
			var culture = CultureInfo.CurrentCulture;
			// Under tr-TR, culture-sensitive upper-casing turns i into a dotted capital İ, so
			// OPEN_FILE is expected only if casing ignores the thread culture.
			CultureInfo.CurrentCulture = new CultureInfo("tr-TR");
			try
			{
				Assert.Equal("OPEN_FILE", LocalizationKeyHelper.Normalize("openFile"));
			}
			finally
			{
				CultureInfo.CurrentCulture = culture;
			}
		}

		[Fact]
		public void Get_JoinsPrefixAndNormalizedName()
		{
			Assert.Equal("MENU__OPEN_FILE", LocalizationKeyHelper.Get("Menu", "openFile"));
		}

		/// <summary>
		/// A blank prefix gives the name alone with no separator. With normalize false the space is
		/// kept, but the expected key is still upper case.
		/// </summary>
		[Theory]
		[InlineData(" ", "openFile", true, "OPEN_FILE")]
		[InlineData("Menu", "open file", false, "MENU__OPEN FILE")]
		public void Get_BlankPrefixOrNoNormalize(string prefix, string name, bool normalize, string expected)
		{
			Assert.Equal(expected, LocalizationKeyHelper.Get(prefix, name, normalize));
		}
	}
}
