/*
 * Empty subclass whose generic base loads the MvvmCross DownloadCache plugin during startup.
 */
using MvvmCross.Platform.Plugins;


namespace AlmeRen.Droid.Bootstrap
{
    public class DownloadCachePluginBootstrap
        :MvxPluginBootstrapAction<MvvmCross.Plugins.DownloadCache.PluginLoader>
    {
    }
}
