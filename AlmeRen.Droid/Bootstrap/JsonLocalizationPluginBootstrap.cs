/*
 * Loads the MvvmCross JsonLocalization plugin through its generic bootstrap base, adding no code.
 */
using MvvmCross.Platform.Plugins;

namespace AlmeRen.Droid.Bootstrap
{
	public class JsonLocalizationPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.JsonLocalization.PluginLoader>
	{
	}
}
