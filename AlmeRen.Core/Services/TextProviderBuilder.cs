using System.Collections.Generic;
using MvvmCross.Plugins.JsonLocalization;

namespace AlmeRen.Core.Services
{
    public class TextProviderBuilder : MvxTextProviderBuilder
    {
        /// <summary>
        /// Text files load from AlmeRenResources/Text under the namespace "AlmeRen", the same name
        /// every GetText call passes.
        /// </summary>
        public TextProviderBuilder() : base("AlmeRen", "AlmeRenResources/Text")
        {
        }

        protected override IDictionary<string, string> ResourceFiles
        {
            get
            {
                // Keys are the type names passed to GetText and values are the file names to load;
                // each must have a matching JSON file.
                var resources = new Dictionary<string, string>
                {

                    //this is used in project AlmeRen.Core inside viewmodels
                    {"MainViewModel", "MainViewModel"},
                    {"SearchMediaViewModel", "SearchMediaViewModel"},
                    {"DetailViewModel", "DetailViewModel"},
                    {"TabbMainViewModel", "TabbMainViewModel"},
                    {"CompareViewModel", "CompareViewModel"},
                    {"PickLocationViewModel", "PickLocationViewModel"},
                    {"LocationViewModel", "LocationViewModel"}

                };
                // Shared holds the request URLs and common error and loading texts used by the
                // services.
                resources["Shared"] = "Shared";

                return resources;
            }
        }
    }
}
