using System.Collections.Generic;
using System.Globalization;

namespace MELDEMEX.Localization.Contracts
{
	/// <summary>
	/// The anything resource container.
	/// </summary>
	/// <typeparam name="T">Type of localized value.</typeparam>
	public interface ILocalizationResourcesProvider<T>
	{
		/// <summary>
		/// Returns the loclized resource cultures list.
		/// </summary>
		/// <returns></returns>
		IReadOnlyCollection<CultureInfo> GetAvailableResourceCultures();

		/// <summary>
		/// Gets the locale data for all included modules by specific language.
		/// </summary>
		/// <param name="culture">The culture.</param>
		/// <returns>Dictionary of the all resourced by locale.</returns>
		IReadOnlyDictionary<string, T> GetResources(CultureInfo culture);

		/// <summary>
		/// Tries the get resources.
		/// </summary>
		/// <param name="culture">The locale.</param>
		/// <param name="resources">The resources.</param>
		/// <returns></returns>
		bool TryGetResources(CultureInfo culture, out IReadOnlyDictionary<string, T> resources);
	}
}
