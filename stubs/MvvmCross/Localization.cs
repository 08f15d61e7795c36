// Stand-in for MvvmCross 5's localization (MvvmCross.Localization) and its JSON localization plugin:
// texts by namespace, type and key, loaded from {root}/{locale}/{file}.json through the resource loader.
using System.Collections.Generic;
using MvvmCross.Localization;
using MvvmCross.Platform;
using MvvmCross.Platform.Converters;
using MvvmCross.Plugins.ResourceLoader;
using Newtonsoft.Json;

namespace MvvmCross.Localization
{
    public interface IMvxTextProvider
    {
        string GetText(string namespaceKey, string typeKey, string name);
    }

    public interface IMvxLanguageBinder
    {
        string GetText(string key);
    }

    public class MvxLanguageBinder : IMvxLanguageBinder
    {
        private readonly string _namespaceName;
        private readonly string _typeName;

        public MvxLanguageBinder(string namespaceName, string typeName)
        {
            _namespaceName = namespaceName;
            _typeName = typeName;
        }

        public string GetText(string key) => Mvx.Resolve<IMvxTextProvider>().GetText(_namespaceName, _typeName, key);
    }

    public class MvxLanguageConverter : MvxValueConverter
    {
    }
}

namespace MvvmCross.Plugins.JsonLocalization
{
    public interface IMvxTextProviderBuilder
    {
    }

    public abstract class MvxTextProviderBuilder : IMvxTextProviderBuilder
    {
        private readonly string _generalNamespaceKey;
        private readonly string _rootFolderForResources;
        private readonly DictionaryTextProvider _textProvider = new DictionaryTextProvider();

        protected MvxTextProviderBuilder(string generalNamespaceKey, string rootFolderForResources)
        {
            _generalNamespaceKey = generalNamespaceKey;
            _rootFolderForResources = rootFolderForResources;
        }

        /// <summary>Type key → file name (without .json).</summary>
        protected abstract IDictionary<string, string> ResourceFiles { get; }

        public IMvxTextProvider TextProvider => _textProvider;

        public void LoadResources(string whichLocalization)
        {
            var loader = Mvx.Resolve<IMvxResourceLoader>();
            foreach (var file in ResourceFiles)
            {
                var json = loader.GetTextResource(_rootFolderForResources + "/" + whichLocalization + "/" + file.Value + ".json");
                foreach (var entry in JsonConvert.DeserializeObject<Dictionary<string, string>>(json))
                    _textProvider.Entries[_generalNamespaceKey + "|" + file.Key + "|" + entry.Key] = entry.Value;
            }
        }

        private class DictionaryTextProvider : IMvxTextProvider
        {
            public readonly Dictionary<string, string> Entries = new Dictionary<string, string>();

            public string GetText(string namespaceKey, string typeKey, string name) =>
                Entries[namespaceKey + "|" + typeKey + "|" + name];
        }
    }

    public class PluginLoader : MvxPluginLoader
    {
    }
}
