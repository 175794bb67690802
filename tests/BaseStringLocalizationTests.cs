/*
 * Tests for the localizer over every culture, built on the provider and logger in
 * TestLocalization.cs. Each test creates its own provider, so load counts and warnings start
 * empty. The tests check lookup by language, how often sets load, that the constructor refuses
 * null or empty culture lists, missing keys, and cultures without a set.
 */
using System;
using System.Globalization;
using System.Linq;

using Xunit;

namespace MELDEMEX.Localization.Contracts.Tests
{
	public class BaseStringLocalizationTests
	{
		[Fact]
		public void GetValue_ServesEveryListedCultureByLanguage_LoadingEachSetOnce()
		{
			var provider = new TestResourcesProvider("en", "de");
			var localization = new StringLocalization(new TestLogger(), provider);

			Assert.Equal(new[] { "en", "de" }, localization.Cultures.Select(x => x.Name));
			// de-AT is not listed, yet the test expects the de set, matched by its two-letter
			// language.
			Assert.Equal("Hallo", localization.GetValue(new CultureInfo("de-AT"), "GREETING"));
			Assert.True(localization.TryGetValue(new CultureInfo("en"), "GREETING", out var value));
			Assert.Equal("Hello", value);
			// The provider counts every TryGetResources call, so one load per language means
			// construction and lookups together loaded each set only once.
			Assert.Equal(1, provider.Loads["de"]);
			Assert.Equal(1, provider.Loads["en"]);
		}

		[Fact]
		public void Constructor_NullOrEmptyCultures_Throws()
		{
			// Passing null makes GetAvailableResourceCultures return null, and no arguments give
			// an empty list; both must throw.
			Assert.Throws<InvalidOperationException>(() => new StringLocalization(new TestLogger(), new TestResourcesProvider(null)));
			Assert.Throws<InvalidOperationException>(() => new StringLocalization(new TestLogger(), new TestResourcesProvider()));
		}

		[Fact]
		public void MissingKey_LogsWarningAndAnswersDefault()
		{
			var logger = new TestLogger();
			var localization = new StringLocalization(logger, new TestResourcesProvider("en"));

			Assert.Null(localization.GetValue(new CultureInfo("en"), "MISSING"));
			Assert.False(localization.TryGetValue(new CultureInfo("en"), "MISSING", out var value));
			Assert.Null(value);
			// Each of the two calls logs one warning, and the first warning names the key in
			// quotes.
			Assert.Equal(2, logger.Warnings.Count);
			Assert.Contains("'MISSING'", logger.Warnings[0]);
		}

		[Fact]
		public void CultureWithoutSet_GetValueThrows_TryGetValueLogsAndReturnsFalse()
		{
			var logger = new TestLogger();
			var localization = new StringLocalization(logger, new TestResourcesProvider("en"));

			// ja has no set, so GetValue throws, while TryGetValue returns false with a null value
			// and logs exactly one warning.
			Assert.Throws<InvalidOperationException>(() => localization.GetValue(new CultureInfo("ja"), "GREETING"));
			Assert.False(localization.TryGetValue(new CultureInfo("ja"), "GREETING", out var value));
			Assert.Null(value);
			Assert.Single(logger.Warnings);
		}
	}
}
