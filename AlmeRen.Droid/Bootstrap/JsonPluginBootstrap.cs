/*
 * Empty bootstrap action whose type argument selects the MvvmCross Json plugin to load.
 */
using MvvmCross.Platform.Plugins;

namespace AlmeRen.Droid.Bootstrap
{
	public class JsonPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Json.PluginLoader>
	{
	}
}
