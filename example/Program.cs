/*
 * Example of the caller's part: an in-memory resources provider with sets for en, de and fr, a
 * localizer with a current culture and one that looks up over every culture. Each job of the
 * library is used once and its result printed on one line.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using MELDEMEX.Localization.Contracts;
using MELDEMEX.Localization.Contracts.Helpers;

using Microsoft.Extensions.Logging;

namespace MELDEMEX.Localization.Example
{
	/// <summary>
	/// In-memory string resources for en, de and fr.
	/// </summary>
	internal class InMemoryResourcesProvider :
		ILocalizationResourcesProvider<string>
	{
		#region fields

		private readonly Dictionary<string, IReadOnlyDictionary<string, string>> _resources = new Dictionary<string, IReadOnlyDictionary<string, string>>
		{
			["en"] = new Dictionary<string, string> { ["GREETING"] = "Hello", ["MENU__OPEN_FILE"] = "Open file" },
			["de"] = new Dictionary<string, string> { ["GREETING"] = "Hallo", ["MENU__OPEN_FILE"] = "Datei öffnen" },
			["fr"] = new Dictionary<string, string> { ["GREETING"] = "Bonjour", ["MENU__OPEN_FILE"] = "Ouvrir le fichier" },
		};

		#endregion

		/// <inheritdoc />
		public IReadOnlyCollection<CultureInfo> GetAvailableResourceCultures()
			=> _resources.Keys.Select(x => new CultureInfo(x)).ToList();

		/// <inheritdoc />
		public IReadOnlyDictionary<string, string> GetResources(CultureInfo culture)
			=> TryGetResources(culture, out var resources) ? resources : null;

		/// <inheritdoc />
		public bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, string> resources)
			=> _resources.TryGetValue(culture.TwoLetterISOLanguageName, out resources);
	}

	/// <summary>
	/// Localizer with a current culture.
	/// </summary>
	internal class AppLocalization :
		BaseStringTargetedLocalization
	{
		/// <summary>Initializes a new instance of the <see cref="AppLocalization" /> class.</summary>
		public AppLocalization(ILogger logger, ILocalizationResourcesProvider<string> resourcesProvider)
			: base(logger, resourcesProvider)
		{
		}
	}

	/// <summary>
	/// Localizer over every culture.
	/// </summary>
	internal class AllCulturesLocalization :
		BaseStringLocalization
	{
		/// <summary>Initializes a new instance of the <see cref="AllCulturesLocalization" /> class.</summary>
		public AllCulturesLocalization(ILogger logger, ILocalizationResourcesProvider<string> resourcesProvider)
			: base(logger, resourcesProvider)
		{
		}
	}

	internal static class Program
	{
		private static void Main()
		{
			using var loggerFactory = LoggerFactory.Create(x => x.AddConsole());
			var logger = loggerFactory.CreateLogger("Example");
			var provider = new InMemoryResourcesProvider();

			Console.WriteLine($"1. Key building: item2Count -> {LocalizationKeyHelper.Normalize("item2Count")}, Menu + openFile -> {LocalizationKeyHelper.Get("Menu", "openFile")}");

			var all = new AllCulturesLocalization(logger, provider);
			Console.WriteLine($"2. Every culture: {string.Join(", ", all.Cultures)}; de-AT GREETING -> {all.GetValue(new CultureInfo("de-AT"), "GREETING")}; missing key -> {all.GetValue(new CultureInfo("en"), "MISSING") ?? "(default)"}");

			var localizer = new AppLocalization(logger, provider);
			localizer.LanguageChanged += (sender, e) => Console.WriteLine($"   LanguageChanged: {localizer.CurrentCulture}");
			Console.WriteLine($"3. Localizer: current {localizer.CurrentCulture}, GREETING -> {localizer.GetValue("GREETING")}, fr GREETING -> {localizer.GetValue(new CultureInfo("fr"), "GREETING")}");
			Console.WriteLine($"   SetCulture(de) -> {localizer.SetCulture(new CultureInfo("de"))}, GREETING -> {localizer.GetValue("GREETING")}; SetCulture(ja) -> {localizer.SetCulture(new CultureInfo("ja"))}, GREETING -> {localizer.GetValue("GREETING")}");

			Console.WriteLine($"4. Prefixed lookup: Menu + openFile -> {localizer.GetValue("Menu", "openFile")}, fr -> {localizer.GetValue(new CultureInfo("fr"), "Menu", "openFile")}");

			Console.WriteLine($"5. Culture mapping: fr-CA -> {localizer.GetCultureOrFirst(new CultureInfo("fr-CA"))}, ja -> {localizer.GetCultureOrDefault("ja")}");
		}
	}
}
