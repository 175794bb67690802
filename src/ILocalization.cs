using System.Globalization;

namespace MELDEMEX.Localization.Contracts
{
	/// <summary>
	/// Provides the translated value for a specified string. Extends from the <see cref="ILocalizationMetadata" />.
	/// </summary>
	/// <seealso cref="ILocalizationMetadata" />
	public interface ILocalization<T> :
		ILocalizationMetadata
	{
		/// <summary>Gets the localized value associated with the specified key and locale.</summary>
		/// <returns>The value for the key, if found.</returns>
		/// <param name="cultureInfo">The culture of the language for which to retrieve the value.</param>
		/// <param name="key">The key to locate.</param>
		T GetValue(CultureInfo cultureInfo, string key);

		/// <summary>Gets the localized value associated with the specified key and locale.</summary>
		/// <param name="cultureInfo">The culture of the language for which to retrieve the value.</param>
		/// <param name="key">The key to locate.</param>
		/// <param name="value">The localized value or default value.</param>
		/// <returns>True if the value for the key was found.</returns>
		bool TryGetValue(CultureInfo cultureInfo, string key, out T value);
	}
}
