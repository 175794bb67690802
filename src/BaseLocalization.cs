/*
 * Supplies the shared lookup logic for localizers of any value type. The constructor asks the
 * resources provider once for its culture list and exposes it as Cultures. Derived classes decide,
 * through GetResources, which key-to-value set serves a given culture, and both GetValue and
 * TryGetValue look the key up in that set. A missing key is logged as a warning and answered with
 * SetDefaultValue, which derived classes can override. The two lookups differ only when no set
 * exists for the culture: GetValue throws, while TryGetValue logs and returns false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;

using Microsoft.Extensions.Logging;

namespace MELDEMEX.Localization.Contracts
{
	/// <summary>
	/// Implementation base localization container.
	/// </summary>
	/// <typeparam name="T">Type of localized value.</typeparam>
	/// <seealso cref="ILocalization{T}" />
	/// <seealso cref="ILocalizationMetadata" />
	public abstract class BaseLocalization<T> :
		ILocalization<T>
	{
		#region fields

		private readonly ILogger _logger;

		/// <summary>
		/// Resources container provider.
		/// </summary>
		protected readonly ILocalizationResourcesProvider<T> _resourcesProvider;
		#endregion

		#region protected methods

		/// <summary>
		/// Gets the resources.
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <returns></returns>
		protected abstract IReadOnlyDictionary<string, T> GetResources(CultureInfo culture);

		#endregion

		#region ctor

		/// <summary>Initializes a new instance of the <see cref="BaseLocalization{T}" /> class.</summary>
		/// <param name="logger">The logger.</param>
		/// <param name="resourcesProvider">
		/// The resources container
		/// </param>
		protected BaseLocalization(ILogger logger, ILocalizationResourcesProvider<T> resourcesProvider)
		{
			_logger = logger;
			_resourcesProvider = resourcesProvider;
			// The culture list is read once here and never refreshed; derived constructors can
			// rely on it because this base constructor runs before theirs.
			Cultures = _resourcesProvider.GetAvailableResourceCultures();
		}

		#endregion

		#region Implementation of ILocalizationMetadata

		/// <summary>Gets the languages.</summary>
		/// <value>The languages.</value>
		public IReadOnlyCollection<CultureInfo> Cultures { get; }

		#endregion

		#region Implementation of ILocalization<T>

		/// <summary>Gets the localized value associated with the specified key and locale.</summary>
		/// <returns>The value for the key, if found.</returns>
		/// <param name="culture">The culture of the language for which to retrieve the value.</param>
		/// <param name="key">The key to locate.</param>
		public T GetValue(CultureInfo culture, string key)
		{
			var resources = GetResources(culture);
			if (resources == null)
			{
				// A null set means no resources exist for the culture at all, which is treated as
				// an error here, unlike a missing key.
				throw new InvalidOperationException("failed find any resources");
			}

			if (resources.TryGetValue(key, out var value))
			{
				return value;
			}

			_logger.LogWarning("failed get localized object for '{}' key", key);
			return SetDefaultValue(key);
		}

		/// <summary>Gets the localized value associated with the specified key and locale.</summary>
		/// <param name="culture">The culture of the language for which to retrieve the value.</param>
		/// <param name="key">The key to locate.</param>
		/// <param name="value">The found localized value or defined default value.</param>
		/// <returns>True if the value for the key was found.</returns>
		public bool TryGetValue(CultureInfo culture, string key, out T value)
		{
			var resources = GetResources(culture);
			value = default;

			if (resources != null && resources.TryGetValue(key, out value))
			{
				return true;
			}

			_logger.LogWarning("failed trying get localized object for '{}' key", key);
			value = SetDefaultValue(key);
			return false;
		}

		#endregion

		#region protected methods

		/// <summary>
		/// Sets the default value.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns></returns>
		protected virtual T SetDefaultValue(string key)
		{
			// Returns default(T), so a missing key yields null for reference types such as string
			// unless a derived class overrides this.
			return default;
		}

		#endregion
	}
}
