using System;
using System.Globalization;

namespace MELDEMEX.Localization.Contracts
{
	/// <summary>
	/// Provides the translated value for a specified string using the selected culture. Extends from the <see cref="ILocalizationMetadata" />.
	/// </summary>
	/// <seealso cref="ILocalizationMetadata" />
	public interface ITargetedLocalization<T> :
		ILocalizationMetadata
	{
		/// <summary>
		/// Occurs when language setting changed.
		/// </summary>
		event EventHandler LanguageChanged;

		/// <summary>
		/// Gets the selected locale.
		/// </summary>
		CultureInfo CurrentCulture { get; }

		/// <summary>
		/// Sets the culture.
		/// </summary>
		/// <param name="culture"></param>
		/// <returns></returns>
		bool SetCulture(CultureInfo culture);

		/// <summary>Gets the localized value associated with the specified key and locale.</summary>
		/// <returns>The value for the key, if found.</returns>
		/// <param name="key">The key to locate.</param>
		T GetValue(string key);

		/// <summary>Gets the localized value associated with the specified key and locale.</summary>
		/// <param name="key">The key to locate.</param>
		/// <param name="value">The localized value or defined default value.</param>
		/// <returns>True if the value for the key was found.</returns>
		bool TryGetValue(string key, out T value);
	}
}
