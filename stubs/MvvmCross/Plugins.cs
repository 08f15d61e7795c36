// Stand-in for the MvvmCross 5 plugins this app bootstraps: each PluginLoader registers only what
// the app uses; a platform half is found by name ({plugin namespace}.Droid.Plugin) and loaded.
using System;
using System.Collections.Generic;
using System.Linq;
using MvvmCross.Platform;
using MvvmCross.Platform.Core;
using MvvmCross.Platform.Plugins;

namespace MvvmCross.Plugins
{
    public abstract class MvxPluginLoader : IMvxPluginLoader
    {
        public virtual void EnsureLoaded()
        {
            var name = GetType().Namespace + ".Droid.Plugin";
            var platformPlugin = AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name)).FirstOrDefault(t => t != null);
            if (platformPlugin != null)
                ((IMvxPlugin)Activator.CreateInstance(platformPlugin)).Load();
        }
    }
}

namespace MvvmCross.Plugins.Messenger
{
    public abstract class MvxMessage
    {
        protected MvxMessage(object sender)
        {
        }
    }

    public sealed class MvxSubscriptionToken
    {
    }

    public interface IMvxMessenger
    {
        MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage;
        void Publish<TMessage>(TMessage message) where TMessage : MvxMessage;
    }

    public class MvxMessengerHub : IMvxMessenger
    {
        private readonly List<(Type Type, Action<MvxMessage> Deliver)> _subscriptions = new List<(Type, Action<MvxMessage>)>();

        /// <summary>Deliveries go through the subscribing thread's SynchronizationContext.</summary>
        public MvxSubscriptionToken SubscribeOnMainThread<TMessage>(Action<TMessage> deliveryAction) where TMessage : MvxMessage
        {
            var dispatcher = new MvxMainThreadDispatcher();
            _subscriptions.Add((typeof(TMessage), message => dispatcher.RequestMainThreadAction(() => deliveryAction((TMessage)message))));
            return new MvxSubscriptionToken();
        }

        public void Publish<TMessage>(TMessage message) where TMessage : MvxMessage
        {
            foreach (var subscription in _subscriptions.Where(s => s.Type.IsInstanceOfType(message)).ToList())
                subscription.Deliver(message);
        }
    }

    public class PluginLoader : MvxPluginLoader
    {
        public static readonly PluginLoader Instance = new PluginLoader();

        public override void EnsureLoaded() => Mvx.LazyConstructAndRegisterSingleton<IMvxMessenger, MvxMessengerHub>();
    }
}

namespace MvvmCross.Plugins.WebBrowser
{
    public interface IMvxWebBrowserTask
    {
        void ShowWebPage(string url);
    }

    public class PluginLoader : MvxPluginLoader
    {
    }
}

namespace MvvmCross.Plugins.ResourceLoader
{
    public interface IMvxResourceLoader
    {
        string GetTextResource(string resourcePath);
    }

    public class PluginLoader : MvxPluginLoader
    {
    }
}

namespace MvvmCross.Plugins.DownloadCache
{
    public class PluginLoader : MvxPluginLoader
    {
    }
}

namespace MvvmCross.Plugins.FieldBinding
{
    public class PluginLoader : MvxPluginLoader
    {
    }
}

namespace MvvmCross.Plugins.File
{
    public class PluginLoader : MvxPluginLoader
    {
    }
}

namespace MvvmCross.Plugins.Json
{
    public class PluginLoader : MvxPluginLoader
    {
    }
}

namespace MvvmCross.Plugins.MethodBinding
{
    public class PluginLoader : MvxPluginLoader
    {
    }
}

namespace MvvmCross.Plugins.ResxLocalization
{
    public class PluginLoader : MvxPluginLoader
    {
    }
}
