/*
 * Adds a selected current culture on top of the base lookup. The current culture and its resource
 * set are held in fields and answer key-only lookups. Sets for other languages are loaded from the
 * provider on demand and kept in a per-instance memory cache keyed by the uppercase two-letter
 * language name, with a sliding idle lifetime, so a set left unused that long is dropped and
 * reloaded on next use. SetCulture swaps the current set through SetCultureInternal and raises
 * LanguageChanged only when the swap succeeds.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

using Microsoft.Extensions.Caching.Memory;
using Microsoft.Extensions.Logging;

namespace MELDEMEX.Localization.Contracts
{
	/// <summary>
	/// Implementation base localization container.
	/// </summary>
	/// <typeparam name="T">Type of localized value.</typeparam>
	/// <seealso cref="ITargetedLocalization{T}" />
	/// <seealso cref="ILocalizationMetadata" />
	public abstract class BaseTargetedLocalization<T> :
		BaseLocalization<T>,
		ITargetedLocalization<T>
	{
		/// <summary>
		/// Default idle lifetime of a cached set: 60000 ms, one minute without access.
		/// </summary>
		protected const int ResourceIdleLifeTimeMilliseconds = 60000;

		#region fields

		private readonly MemoryCache _resourcesCache;
		private readonly int _resourcesLifeTimeMilliseconds;

		/// <summary>
		/// Selected locale.
		/// </summary>
		protected CultureInfo _currentCulture;
		/// <summary>
		/// Resources container.
		/// </summary>
		protected IReadOnlyDictionary<string, T> _currentResources;

		#endregion

		#region ctor

		/// <summary>Initializes a new instance of the <see cref="BaseTargetedLocalization{T}" /> class.</summary>
		/// <param name="logger">The logger.</param>
		/// <param name="resourcesProvider">The resources container.</param>
		/// <param name="resourcesLifeTimeMilliseconds">The resources life time milliseconds.</param>
		public BaseTargetedLocalization(
			ILogger logger,
			ILocalizationResourcesProvider<T> resourcesProvider,
			int resourcesLifeTimeMilliseconds = ResourceIdleLifeTimeMilliseconds)
			: this(logger, resourcesProvider, null, resourcesLifeTimeMilliseconds)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="BaseTargetedLocalization{T}" /> class.</summary>
		/// <param name="logger">The logger.</param>
		/// <param name="resourcesProvider">The resources container.</param>
		/// <param name="currentCulture">The current culture.</param>
		/// <param name="resourcesLifeTimeMilliseconds">The resources life time milliseconds.</param>
		/// <exception cref="InvalidOperationException">
		/// Neither the searched culture nor the first available culture could be selected.
		/// </exception>
		public BaseTargetedLocalization(
			ILogger logger,
			ILocalizationResourcesProvider<T> resourcesProvider,
			CultureInfo currentCulture,
			int resourcesLifeTimeMilliseconds = ResourceIdleLifeTimeMilliseconds)
			: base(logger, resourcesProvider)
		{
			_resourcesCache = new MemoryCache(new MemoryCacheOptions());
			_resourcesLifeTimeMilliseconds = resourcesLifeTimeMilliseconds;

			// With no culture given, English is tried first. If no English set can be obtained,
			// the first culture the provider lists is used, and Cultures.First throws when that
			// list is empty; failure of both attempts ends in the exception below.
			var cultureOrEnglish = currentCulture ?? new CultureInfo("en");
			if (!SetCultureInternal(cultureOrEnglish)
				&& !SetCultureInternal(Cultures.First()))
			{
				throw new InvalidOperationException("failed define default localization");
			}
		}

		#endregion

		#region Implementation of ITargetedLocalization<T>

		/// <summary>Occurs when language setting changed.</summary>
		public virtual event EventHandler LanguageChanged;

		/// <summary>Gets the selected locale.</summary>
		/// <value>The selected locale.</value>
		public CultureInfo CurrentCulture => _currentCulture;

		/// <summary>
		/// Sets the culture.
		/// </summary>
		/// <param name="locale"></param>
		/// <returns>True if user locale setting is updated successfully</returns>
		public bool SetCulture(CultureInfo locale)
		{
			if (SetCultureInternal(locale))
			{
				LanguageChanged?.Invoke(this, EventArgs.Empty);
				return true;
			}

			return false;
		}

		/// <summary>Gets the localized value associated with the specified key and locale.</summary>
		/// <returns>The value for the key, if found.</returns>
		/// <param name="key">The key to locate.</param>
		public T GetValue(string key) => GetValue(_currentCulture, key);

		/// <summary>Gets the localized value associated with the specified key and locale.</summary>
		/// <param name="key">The key to locate.</param>
		/// <param name="value">The found localized value or defined default value.</param>
		/// <returns>True if the value for the key was found.</returns>
		public bool TryGetValue(string key, out T value)
			=> TryGetValue(_currentCulture, key, out value);

		#endregion

		#region protected methods

		/// <summary>
		/// Sets the culture internal.
		/// </summary>
		/// <param name="culture">The culture name.</param>
		/// <returns></returns>
		protected virtual bool SetCultureInternal(CultureInfo culture)
		{
			// Null, or a culture of the same language as the current one, is rejected without
			// loading anything; for example, switching from en-US to en-GB returns false and
			// raises no event. The null check on _currentResources comes first so the comparison
			// never reads _currentCulture while it is still null during construction.
			if (culture != null
				&& (_currentResources == null
					|| _currentCulture.TwoLetterISOLanguageName != culture.TwoLetterISOLanguageName))
			{
				// The outgoing culture and set are kept so they can be put into the cache once the
				// new set is in place.
				var oldResources = _currentResources;
				var oldCulture = _currentCulture;

				if (TryGetResources(culture, out var resources, out var resourcesCulture))
				{
					_currentResources = resources;
					_currentCulture = resourcesCulture;
					if (oldResources != null && oldCulture != null)
					{
						// Caching the previous set refreshes its sliding lifetime, so switching en
						// to de and back to en within a minute is served from the cache instead of
						// the provider.
						FillCache(oldCulture, oldResources);
					}

					return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Gets the resources.
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		protected sealed override IReadOnlyDictionary<string, T> GetResources(CultureInfo culture)
		{
			// Compared by two-letter name, so any region of the current language returns the
			// current set; other languages are fetched without changing the current culture.
			if (_currentCulture.TwoLetterISOLanguageName == culture.TwoLetterISOLanguageName)
			{
				return _currentResources;
			}

			if (TryGetResources(culture, out var resources, out var _))
			{
				return resources;
			}

			return null;
		}

		#endregion

		#region private methods

		private bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, T> resources, out CultureInfo resourcesCulture)
		{
			resources = null;
			resourcesCulture = null;

			if (culture == null)
			{
				return false;
			}

			var locale = culture.TwoLetterISOLanguageName;
			// Cache keys are the uppercase two-letter name, the same form FillCache writes, so a
			// lookup for de-AT finds the entry stored for de-DE under "DE".
			if (!_resourcesCache.TryGetValue(locale.ToUpper(), out resources))
			{
				if (_resourcesProvider.TryGetResources(culture, out resources))
				{
					FillCache(culture, resources);
					// The returned culture is the first entry of Cultures with the same language,
					// not the caller's instance, so requesting en-US may select the listed en
					// culture.
					resourcesCulture = Cultures.First(x => x.TwoLetterISOLanguageName == locale);
					return true;
				}
			}
			else
			{
				resourcesCulture = Cultures.First(x => x.TwoLetterISOLanguageName == locale);
				return true;
			}

			return false;
		}

		private void FillCache(CultureInfo culture, IReadOnlyDictionary<string, T> resources)
		{
			// Sliding expiration restarts the lifetime on every cache read, so only sets left
			// unread for the whole period are evicted.
			var cacheEntryOptions = new MemoryCacheEntryOptions()
				.SetSlidingExpiration(TimeSpan.FromMilliseconds(_resourcesLifeTimeMilliseconds));

			_resourcesCache.Set(culture.TwoLetterISOLanguageName.ToUpper(), resources, cacheEntryOptions);
		}

		#endregion
	}
}
