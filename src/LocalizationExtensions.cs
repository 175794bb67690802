/*
 * Provides call helpers for any localizer. The value lookups build a resource key from a prefix
 * and a name through LocalizationKeyHelper.Get and pass it to the service, using either the
 * service's current culture or an explicit one. The culture helpers map an arbitrary culture or
 * locale name onto one of the service's own Cultures, falling back to the first listed culture
 * when the language is not supported.
 */
using System;
using System.Globalization;
using System.Linq;
using System.Runtime.CompilerServices;

using MELDEMEX.Localization.Contracts.Helpers;

namespace MELDEMEX.Localization.Contracts
{
	/// <summary>
	/// Helpers for any localization service.
	/// </summary>
	public static class LocalizationExtensions
	{
		/// <summary>
		/// Gets the specified value by key.
		/// </summary>
		/// <typeparam name="T">Type of localized value.</typeparam>
		/// <param name="service">The localization service.</param>
		/// <param name="preffix">The function name.</param>
		/// <param name="key">The resource key.</param>
		/// <param name="normalizeKey"></param>
		/// <returns>Loclized value.</returns>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static T GetValue<T>(this ITargetedLocalization<T> service, string preffix, string key, bool normalizeKey = true)
		{
			// Prefix "Menu" with key "openFile" is looked up as "MENU__OPEN_FILE"; with
			// normalizeKey false, "open file" becomes "MENU__OPEN FILE".
			var resourceKey = LocalizationKeyHelper.Get(preffix, key, normalizeKey);
			return service.GetValue(resourceKey);
		}

		/// <summary>Gets the specified display name by key using specified culture info.</summary>
		/// <param name="service">The localization service.</param>
		/// <param name="culture">The culture info.</param>
		/// <param name="preffix">The function name.</param>
		/// <param name="key">The resource key.</param>
		/// <param name="normalizeKey"></param>
		/// <returns>Translated value.</returns>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static T GetValue<T>(this ILocalization<T> service, CultureInfo culture, string preffix, string key, bool normalizeKey = true)
		{
			// Same key building as above, but the lookup uses the given culture instead of the
			// service's current one.
			var resourceKey = LocalizationKeyHelper.Get(preffix, key, normalizeKey);
			return service.GetValue(culture, resourceKey);
		}

		/// <summary>Gets the specified value by key.</summary>
		/// <typeparam name="T">Type of localized value.</typeparam>
		/// <param name="service">The localization service.</param>
		/// <param name="preffix">The function name.</param>
		/// <param name="key">The resource key.</param>
		/// <param name="value">The translated value.</param>
		/// <param name="normalizeKey"></param>
		/// <returns>True if the value was found.</returns>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool TryGetValue<T>(this ITargetedLocalization<T> service, string preffix, string key, out T value, bool normalizeKey = true)
		{
			var resourceKey = LocalizationKeyHelper.Get(preffix, key, normalizeKey);
			// A missing key still leaves the service's default in value, and false is returned.
			return service.TryGetValue(resourceKey, out value);
		}

		/// <summary>Gets the specified display name by key using specified culture info.</summary>
		/// <typeparam name="T">Type of localized value.</typeparam>
		/// <param name="service">The localization service.</param>
		/// <param name="culture">The culture info.</param>
		/// <param name="preffix">The function name.</param>
		/// <param name="key">The resource key.</param>
		/// <param name="value">The translated value.</param>
		/// <param name="normalizeKey"></param>
		/// <returns>True if the value was found.</returns>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static bool TryGetValue<T>(this ILocalization<T> service, CultureInfo culture, string preffix, string key, out T value, bool normalizeKey = true)
		{
			var resourceKey = LocalizationKeyHelper.Get(preffix, key, normalizeKey);
			return service.TryGetValue(culture, resourceKey, out value);
		}

		/// <summary>
		/// Gets the supported culture matching the specified one or the first supported culture.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="culture">The culture.</param>
		/// <returns>
		/// Matching culture info or first supported by service.
		/// </returns>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static CultureInfo GetCultureOrFirst(this ILocalizationMetadata service, CultureInfo culture)
		{
			if (culture is null)
			{
				throw new ArgumentNullException(nameof(culture));
			}

			// Matching is by two-letter name, ignoring case, so against cultures en and fr, fr-CA
			// returns fr and de returns en; First throws when Cultures is empty.
			return service.Cultures
				.FirstOrDefault(x => string.Equals(x.TwoLetterISOLanguageName, culture.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase))
				?? service.Cultures.First();
		}

		/// <summary>
		/// Convert locale identifier or moniker to culture info or get first.
		/// </summary>
		/// <param name="service">The service.</param>
		/// <param name="localeId">The localeId.</param>
		/// <returns>
		/// Converted culture info or first supported by service.
		/// </returns>
		[MethodImpl(MethodImplOptions.AggressiveInlining)]
		public static CultureInfo GetCultureOrDefault(this ILocalizationMetadata service, string localeId)
		{
			CultureInfo culture = null;
			// Null, empty or whitespace ids skip parsing and return the first supported culture.
			if (string.IsNullOrWhiteSpace(localeId))
			{
				return service.Cultures.First();
			}

			try
			{
				// GetCultureInfo throws for names it does not know, and GetCultureOrFirst can
				// throw on an empty culture list; both reach the catch below.
				culture = service.GetCultureOrFirst(CultureInfo.GetCultureInfo(localeId));
			}
			catch (Exception e)
			{
				// Any failure is rethrown as a general Exception that names the rejected id and
				// keeps the cause as its inner exception.
				throw new Exception($"Failed convert value '{localeId}' to culture", e);
			}

			return culture ?? service.Cultures.First();
		}
	}
}
