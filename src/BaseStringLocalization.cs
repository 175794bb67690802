/*
 * Loads the string resources of every culture the provider lists up front, in the constructor. It
 * keeps them in one dictionary keyed by two-letter language name, ignoring case, so later lookups
 * never go back to the provider.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Microsoft.Extensions.Logging;

namespace MELDEMEX.Localization.Contracts
{
	/// <summary>
	/// Implementation base string localization container.
	/// </summary>
	/// <seealso cref="BaseLocalization{T}" />
	public abstract class BaseStringLocalization :
		BaseLocalization<string>
	{
		#region fields

		protected IReadOnlyDictionary<string, IReadOnlyDictionary<string, string>> _resources;

		#endregion fields

		#region ctor

		/// <summary>Initializes a new instance of the <see cref="BaseStringLocalization" /> class.</summary>
		/// <param name="logger">The logger.</param>
		/// <param name="resourcesProvider">
		/// The resources container
		/// </param>
		/// <exception cref="InvalidOperationException">
		/// No available resource cultures.
		/// </exception>
		public BaseStringLocalization(ILogger logger, ILocalizationResourcesProvider<string> resourcesProvider)
			: base(logger, resourcesProvider)
		{
			var languages = resourcesProvider.GetAvailableResourceCultures();
			if (languages == null || !languages.Any())
			{
				throw new InvalidOperationException("failed loading available resource cultures");
			}

			// Each culture becomes one entry under its two-letter name, so two listed cultures of
			// one language, such as en-US and en-GB, both map to "en" and ToDictionary throws on
			// the duplicate key.
			_resources = languages
				.Select(x => (x.TwoLetterISOLanguageName, resourcesProvider.GetResources(x)))
				.ToDictionary(x => x.Item1, x => x.Item2, StringComparer.OrdinalIgnoreCase);
		}

		#endregion

		#region protected methods

		/// <summary>
		/// Gets the resources.
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		protected override IReadOnlyDictionary<string, string> GetResources(CultureInfo culture)
		{
			// Region is ignored: a request for de-AT is served by the set stored under "de", and
			// null tells the base class that no set exists.
			if (_resources.TryGetValue(culture.TwoLetterISOLanguageName, out var result))
			{
				return result;
			}

			return null;
		}

		#endregion
	}
}
