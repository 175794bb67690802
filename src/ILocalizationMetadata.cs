using System.Collections.Generic;
using System.Globalization;

namespace MELDEMEX.Localization.Contracts
{
	/// <summary>
	/// Provides the localization metadata.
	/// </summary>
	public interface ILocalizationMetadata
	{
		/// <summary>Gets the languages.</summary>
		/// <value>The languages.</value>
		IReadOnlyCollection<CultureInfo> Cultures { get; }
	}
}
