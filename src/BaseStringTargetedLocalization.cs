using System.Globalization;

using Microsoft.Extensions.Logging;

namespace MELDEMEX.Localization.Contracts
{
	/// <summary>
	/// Implementation base localization container.
	/// </summary>
	/// <seealso cref="BaseTargetedLocalization{T}"/>
	public abstract class BaseStringTargetedLocalization :
		BaseTargetedLocalization<string>
	{
		/// <summary>Initializes a new instance of the <see cref="BaseStringTargetedLocalization" /> class.</summary>
		/// <param name="logger">The logger.</param>
		/// <param name="resourcesProvider">The resources container.</param>
		/// <param name="resourcesLifeTimeMilliseconds">The resources life time milliseconds.</param>
		public BaseStringTargetedLocalization(
			ILogger logger,
			ILocalizationResourcesProvider<string> resourcesProvider,
			int resourcesLifeTimeMilliseconds = ResourceIdleLifeTimeMilliseconds)
			: base(logger, resourcesProvider, resourcesLifeTimeMilliseconds)
		{
		}

		/// <summary>Initializes a new instance of the <see cref="BaseStringTargetedLocalization" /> class.</summary>
		/// <param name="logger">The logger.</param>
		/// <param name="resourcesProvider">The resources container.</param>
		/// <param name="currentCulture">The current culture.</param>
		/// <param name="resourcesLifeTimeMilliseconds">The resources life time milliseconds.</param>
		public BaseStringTargetedLocalization(
			ILogger logger,
			ILocalizationResourcesProvider<string> resourcesProvider,
			CultureInfo currentCulture,
			int resourcesLifeTimeMilliseconds = ResourceIdleLifeTimeMilliseconds)
			: base(logger, resourcesProvider, currentCulture, resourcesLifeTimeMilliseconds)
		{
		}
	}
}
