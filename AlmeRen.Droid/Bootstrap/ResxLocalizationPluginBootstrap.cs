/*
 * Loads the MvvmCross ResxLocalization plugin at startup; all logic lives in the base.
 */
using MvvmCross.Platform.Plugins;

namespace AlmeRen.Droid.Bootstrap
{
	public class ResxLocalizationPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.ResxLocalization.PluginLoader>
	{
	}
}
