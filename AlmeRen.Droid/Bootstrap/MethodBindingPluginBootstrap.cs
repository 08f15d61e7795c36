/*
 * Adds nothing to its base, which loads the MvvmCross MethodBinding plugin at bootstrap.
 */
using MvvmCross.Platform.Plugins;

namespace AlmeRen.Droid.Bootstrap
{
	public class MethodBindingPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.MethodBinding.PluginLoader>
	{
	}
}
