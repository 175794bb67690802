/*
 * Tests for the extension methods that look up a prefix and name in the current or a given
 * culture, and that map a culture or a culture name onto one of the listed cultures.
 */
using System;
using System.Globalization;

using Xunit;

namespace MELDEMEX.Localization.Contracts.Tests
{
	public class LocalizationExtensionsTests
	{
		[Fact]
		public void PrefixedLookup_InCurrentOrGivenCulture()
		{
			var localization = new TargetedLocalization(new TestLogger(), new TestResourcesProvider("en", "de"));

			// Menu plus openFile becomes the key MENU__OPEN_FILE, looked up in the current en.
			Assert.Equal("Open file", localization.GetValue("Menu", "openFile"));
			Assert.Equal("Datei öffnen", localization.GetValue(new CultureInfo("de"), "Menu", "openFile"));
			// open_file normalizes to the same OPEN_FILE part.
			Assert.True(localization.TryGetValue("Menu", "open_file", out var value));
			Assert.Equal("Open file", value);
			// With normalize false the space stays, so the key MENU__OPEN FILE is missing, and the
			// bracketed default is returned.
			Assert.False(localization.TryGetValue(new CultureInfo("de"), "Menu", "open file", out value, false));
			Assert.Equal("[MENU__OPEN FILE]", value);
		}

		[Fact]
		public void GetCultureOrFirst_MatchesLanguageElseFirst()
		{
			var localization = new StringLocalization(new TestLogger(), new TestResourcesProvider("en", "fr"));

			// fr-CA maps to fr by language, the unmatched ja falls back to the first listed
			// culture (en), and null throws.
			Assert.Equal("fr", localization.GetCultureOrFirst(new CultureInfo("fr-CA")).Name);
			Assert.Equal("en", localization.GetCultureOrFirst(new CultureInfo("ja")).Name);
			Assert.Throws<ArgumentNullException>(() => localization.GetCultureOrFirst(null));
		}

		[Fact]
		public void GetCultureOrDefault_BlankIsFirst_UnknownNameThrows()
		{
			var localization = new StringLocalization(new TestLogger(), new TestResourcesProvider("en", "fr"));

			// A blank name gives the first listed culture. An invalid name is wrapped in a plain
			// Exception that quotes the name and holds the CultureNotFoundException inside.
			Assert.Equal("fr", localization.GetCultureOrDefault("fr-CA").Name);
			Assert.Equal("en", localization.GetCultureOrDefault(" ").Name);
			var exception = Assert.Throws<Exception>(() => localization.GetCultureOrDefault("not a culture"));
			Assert.Contains("'not a culture'", exception.Message);
			Assert.IsType<CultureNotFoundException>(exception.InnerException);
		}
	}
}
