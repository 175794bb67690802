/*
 * The caller's part for the tests: a provider over fixed en, de and fr sets that lists and serves
 * only the cultures it is given and counts its loads by language, a logger that keeps its warnings, and
 * classes derived from the library's base classes.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Microsoft.Extensions.Logging;

namespace MELDEMEX.Localization.Contracts.Tests
{
	internal class TestResourcesProvider :
		ILocalizationResourcesProvider<string>
	{
		#region fields

		/// <summary>
		/// Static sets shared by every instance; which of them an instance serves depends on the
		/// cultures it was given.
		/// </summary>
		private static readonly Dictionary<string, IReadOnlyDictionary<string, string>> _sets = new Dictionary<string, IReadOnlyDictionary<string, string>>
		{
			["en"] = new Dictionary<string, string> { ["GREETING"] = "Hello", ["MENU__OPEN_FILE"] = "Open file" },
			["de"] = new Dictionary<string, string> { ["GREETING"] = "Hallo", ["MENU__OPEN_FILE"] = "Datei öffnen" },
			["fr"] = new Dictionary<string, string> { ["GREETING"] = "Bonjour", ["MENU__OPEN_FILE"] = "Ouvrir le fichier" },
		};
		/// <summary>
		/// Null when the constructor gets null, which the tests use to make the localizer
		/// constructor throw.
		/// </summary>
		private readonly IReadOnlyCollection<CultureInfo> _cultures;

		#endregion

		public TestResourcesProvider(params string[] cultures)
		{
			// A null argument arrives as a null params array, so the null-conditional keeps
			// _cultures null rather than throwing here.
			_cultures = cultures?.Select(x => new CultureInfo(x)).ToList();
		}

		/// <summary>
		/// Counts every TryGetResources call per two-letter language, whether or not a set is
		/// served.
		/// </summary>
		public Dictionary<string, int> Loads { get; } = new Dictionary<string, int>();

		public IReadOnlyCollection<CultureInfo> GetAvailableResourceCultures() => _cultures;

		public IReadOnlyDictionary<string, string> GetResources(CultureInfo culture)
			=> TryGetResources(culture, out var resources) ? resources : null;

		public bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, string> resources)
		{
			var language = culture.TwoLetterISOLanguageName;
			// The count is taken before the check, so a refused language such as ja is counted
			// too.
			Loads[language] = Loads.GetValueOrDefault(language) + 1;
			resources = null;
			// A set is served only if its language is listed and exists in _sets. Setting
			// resources to null first keeps it null when the listing check short-circuits.
			return _cultures.Any(x => x.TwoLetterISOLanguageName == language) && _sets.TryGetValue(language, out resources);
		}
	}

	internal class TestLogger :
		ILogger
	{
		/// <summary>
		/// Keeps only formatted warning messages; other levels are dropped.
		/// </summary>
		public List<string> Warnings { get; } = new List<string>();

		public IDisposable BeginScope<TState>(TState state) => null;

		public bool IsEnabled(LogLevel logLevel) => true;

		public void Log<TState>(LogLevel logLevel, EventId eventId, TState state, Exception exception, Func<TState, Exception, string> formatter)
		{
			if (logLevel == LogLevel.Warning)
			{
				Warnings.Add(formatter(state, exception));
			}
		}
	}

	internal class StringLocalization :
		BaseStringLocalization
	{
		public StringLocalization(ILogger logger, ILocalizationResourcesProvider<string> resourcesProvider)
			: base(logger, resourcesProvider)
		{
		}
	}

	/// <summary>
	/// Answers a missing key with the key in brackets.
	/// </summary>
	internal class TargetedLocalization :
		BaseStringTargetedLocalization
	{
		public TargetedLocalization(ILogger logger, ILocalizationResourcesProvider<string> resourcesProvider, CultureInfo currentCulture = null, int resourcesLifeTimeMilliseconds = ResourceIdleLifeTimeMilliseconds)
			: base(logger, resourcesProvider, currentCulture, resourcesLifeTimeMilliseconds)
		{
		}

		/// <summary>
		/// Replaces the missing-key default, so the tests expect [MISSING] for the key MISSING.
		/// </summary>
		protected override string SetDefaultValue(string key) => $"[{key}]";
	}
}
