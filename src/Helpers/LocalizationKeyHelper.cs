/*
 * Turns camel-case or free-form names into uppercase, underscore-separated resource keys. One
 * regex inserts underscores at word and number boundaries, and a second collapses any other run of
 * separators into a single underscore.
 */
using System.Text.RegularExpressions;

namespace MELDEMEX.Localization.Contracts.Helpers
{
	/// <summary>
	/// Helper for work with localization keys and values.
	/// </summary>
	public static class LocalizationKeyHelper
	{
		/// <summary>
		/// Matches an uppercase letter after a lowercase letter or digit, or a digit run after a
		/// letter, but never at the start, so "item2Count" becomes "item_2_Count" while
		/// "HTMLParser" is left whole.
		/// </summary>
		private static readonly Regex _camelCaseNormalizeRegex = new Regex("(?<=.)((?<=[^A-Z_])[A-Z]|(?<=[^_0-9])\\d+)", RegexOptions.Compiled);
		/// <summary>
		/// Collapses runs of non-alphanumeric characters, underscores included, so "a - b" becomes
		/// "a_b".
		/// </summary>
		private static readonly Regex _specialSymbolNormalizeRegex = new Regex("([^a-zA-Z0-9]+|_)+", RegexOptions.Compiled);

		/// <summary>
		/// Normalizes the key name to upper case words separated by underscores.
		/// </summary>
		/// <param name="key">The key.</param>
		/// <returns>The key.</returns>
		public static string Normalize(string key)
		{
			var result = _camelCaseNormalizeRegex.Replace(key, "_$1").ToUpperInvariant();
			result = _specialSymbolNormalizeRegex.Replace(result, "_").Trim('_');

			return result;
		}

		/// <summary>
		/// Gets the normalized localization key.
		/// </summary>
		/// <param name="prefix">The prefix.</param>
		/// <param name="function">The function.</param>
		/// <param name="normalize">If <c>true</c> function will be normalize using <see cref="Normalize"/> function.</param>
		/// <returns>Normalized prefixed localization key.</returns>
		public static string Get(string prefix, string function, bool normalize = true)
		{
			string name = function;
			if (normalize)
			{
				name = _camelCaseNormalizeRegex.Replace(name, "_$1"); // have to keep it with camel case at the first
				name = _specialSymbolNormalizeRegex.Replace(name, "_").Trim('_');
			}

			// The prefix is not normalized and is joined with a double underscore, which keeps it
			// apart from the single underscores inside the name.
			return string.IsNullOrWhiteSpace(prefix)
				? name.ToUpperInvariant()
				: $"{prefix}__{name}".ToUpperInvariant();
		}
	}
}
