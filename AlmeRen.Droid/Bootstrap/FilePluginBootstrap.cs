/*
 * Declares no members; the generic base loads the MvvmCross File plugin at startup.
 */
using MvvmCross.Platform.Plugins;

namespace AlmeRen.Droid.Bootstrap
{
	public class FilePluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.File.PluginLoader>
	{
	}
}
