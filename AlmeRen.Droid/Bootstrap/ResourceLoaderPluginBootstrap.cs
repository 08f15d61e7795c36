/*
 * Empty subclass whose generic base loads the MvvmCross ResourceLoader plugin during startup.
 */
using MvvmCross.Platform.Plugins;

namespace AlmeRen.Droid.Bootstrap
{
	public class ResourceLoaderPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.ResourceLoader.PluginLoader>
	{
	}
}
