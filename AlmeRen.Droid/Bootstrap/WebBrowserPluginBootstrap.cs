/*
 * Declares no members; the generic base loads the MvvmCross WebBrowser plugin at bootstrap.
 */
using MvvmCross.Platform.Plugins;

namespace AlmeRen.Droid.Bootstrap
{
	public class WebBrowserPluginBootstrap
		: MvxPluginBootstrapAction<MvvmCross.Plugins.WebBrowser.PluginLoader>
	{
	}
}
