/*
 * Tests for the localizer with a current culture, using TargetedLocalization, which answers a
 * missing key with the key in brackets. They check how the start culture is chosen, lookups in the
 * current and in a given culture, and when SetCulture succeeds and raises LanguageChanged. They
 * also check that sets of other languages are cached only for an idle lifetime.
 */
using System;
using System.Globalization;
using System.Threading;

using Xunit;

namespace MELDEMEX.Localization.Contracts.Tests
{
	public class BaseTargetedLocalizationTests
	{
		[Fact]
		public void Localizer_LooksUpInCurrentCulture_AndSwitches()
		{
			var localization = new TargetedLocalization(new TestLogger(), new TestResourcesProvider("de", "en", "fr"));
			var changes = 0;
			localization.LanguageChanged += (sender, e) => changes++;

			// de, en and fr are listed and no culture is given, so en starts as current even
			// though it is not listed first.
			Assert.Equal("en", localization.CurrentCulture.Name);
			Assert.Equal("Hello", localization.GetValue("GREETING"));
			Assert.Equal("Bonjour", localization.GetValue(new CultureInfo("fr"), "GREETING"));
			// Looking up in fr leaves the current culture unchanged.
			Assert.Equal("en", localization.CurrentCulture.Name);

			// de-AT is accepted through its language, raises the event once, and CurrentCulture
			// becomes the listed de, not de-AT.
			Assert.True(localization.SetCulture(new CultureInfo("de-AT")));
			Assert.Equal(1, changes);
			Assert.Equal("de", localization.CurrentCulture.Name);
			Assert.True(localization.TryGetValue("GREETING", out var value));
			Assert.Equal("Hallo", value);
		}

		[Fact]
		public void MissingKey_AnswersOverriddenDefault()
		{
			var localization = new TargetedLocalization(new TestLogger(), new TestResourcesProvider("en"));

			// The bracketed default comes from the SetDefaultValue override, and TryGetValue
			// returns false yet still sets that default as its value.
			Assert.Equal("[MISSING]", localization.GetValue("MISSING"));
			Assert.False(localization.TryGetValue("MISSING", out var value));
			Assert.Equal("[MISSING]", value);
		}

		[Fact]
		public void StartCulture_GivenElseEnglishElseFirstListed()
		{
			// A given culture is used. Without one, en is chosen if listed, else the first listed
			// culture (de). ja alone is listed but has no set in the provider, and construction
			// throws, as it does for an empty list.
			Assert.Equal("fr", new TargetedLocalization(new TestLogger(), new TestResourcesProvider("en", "fr"), new CultureInfo("fr")).CurrentCulture.Name);
			Assert.Equal("de", new TargetedLocalization(new TestLogger(), new TestResourcesProvider("de", "fr")).CurrentCulture.Name);
			Assert.Throws<InvalidOperationException>(() => new TargetedLocalization(new TestLogger(), new TestResourcesProvider("ja")));
			Assert.Throws<InvalidOperationException>(() => new TargetedLocalization(new TestLogger(), new TestResourcesProvider()));
		}

		[Fact]
		public void SetCulture_NullOrSameLanguage_IsRefusedWithoutEvent()
		{
			var localization = new TargetedLocalization(new TestLogger(), new TestResourcesProvider("en", "de"));
			var changes = 0;
			localization.LanguageChanged += (sender, e) => changes++;

			// Both calls return false and raise no event: null is refused, and en-GB has the same
			// language as the current en.
			Assert.False(localization.SetCulture(null));
			Assert.False(localization.SetCulture(new CultureInfo("en-GB")));
			Assert.Equal(0, changes);
			Assert.Equal("en", localization.CurrentCulture.Name);
		}

		[Fact]
		public void SetCulture_LanguageWithoutSet_KeepsCurrentSet()
		{
			var localization = new TargetedLocalization(new TestLogger(), new TestResourcesProvider("en", "de"));
			var changes = 0;
			localization.LanguageChanged += (sender, e) => changes++;

			// ja is not listed, so the refusal keeps the en set and lookups still answer Hello.
			Assert.False(localization.SetCulture(new CultureInfo("ja")));
			Assert.Equal(0, changes);
			Assert.Equal("en", localization.CurrentCulture.Name);
			Assert.Equal("Hello", localization.GetValue("GREETING"));
		}

		[Fact]
		public void OtherLanguageSets_ComeFromCacheUntilIdleLifetimeEnds()
		{
			var provider = new TestResourcesProvider("en", "de");
			// An idle lifetime of 1000 ms is short enough for the test to wait past it.
			var localization = new TargetedLocalization(new TestLogger(), provider, resourcesLifeTimeMilliseconds: 1000);

			Assert.Equal("Hallo", localization.GetValue(new CultureInfo("de"), "GREETING"));
			Assert.Equal("Hallo", localization.GetValue(new CultureInfo("de-AT"), "GREETING"));
			// de and de-AT share the one cached de set, so there is a single load.
			Assert.Equal(1, provider.Loads["de"]);

			// Sleeping 1500 ms passes the 1000 ms idle lifetime, so the next de lookup loads the
			// set again and the count reaches 2.
			Thread.Sleep(1500);
			Assert.Equal("Hallo", localization.GetValue(new CultureInfo("de"), "GREETING"));
			Assert.Equal(2, provider.Loads["de"]);
		}
	}
}
