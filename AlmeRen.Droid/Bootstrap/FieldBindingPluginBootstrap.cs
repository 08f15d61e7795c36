/*
 * Inherits all behaviour from its base, which loads the MvvmCross FieldBinding plugin at
 * bootstrap.
 */
using MvvmCross.Platform.Plugins;

namespace AlmeRen.Droid.Bootstrap
{
	public class FieldBindingPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.FieldBinding.PluginLoader>
	{
	}
}
