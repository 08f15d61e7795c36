/*
 * Loads the MvvmCross Messenger plugin at startup through the inherited bootstrap action.
 */
using MvvmCross.Platform.Plugins;

namespace AlmeRen.Droid.Bootstrap
{
	public class MessengerPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.Messenger.PluginLoader>
	{
	}
}
