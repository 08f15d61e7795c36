/*
 * Shows the cached medias filtered by a search term and a category, and hands a tapped media
 * either to the detail tabs or back to a comparison screen. The constructor builds the category
 * list with localized labels, then loads all cached medias when the cache is filled. Changing the
 * term or the category publishes a SearchViewNeedInput message and replaces SearchItems with a
 * query that uses both values. Init, which MvvmCross navigation calls after construction, sets the
 * flags that decide whether DetailCommand shows TabbMainViewModel or publishes a
 * MediaPickerMessanger and closes.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Plugins.Messenger;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using AlmeRen.Core.Objects;
using AlmeRen.Core.Services;
using AlmeRen.Core.Services.Messangers;
using AlmeRen.Core.Services.SQLServices;
using AlmeRen.Core.XmlObjects;
using MvvmCross.Localization;
namespace AlmeRen.Core.ViewModels
{
    public class SearchMediaViewModel : BaseViewModel
    {
        private readonly IMediaService _mediaRestService;
        private readonly ISQLDataService _sqlDataService;
        private readonly IMvxMessenger _messanger;
        private readonly IMvxTextProvider _builder;
        private readonly IErrorHandler _errorHandler;
        public IMvxMessenger PulicMessanger;
        /// <summary>
        /// Set by Init and read each time DetailCommand is fetched; before Init both are false, so
        /// a tap opens the detail tabs.
        /// </summary>
        private bool _isChooseToCompare;
        private bool _isFirstMedia;
        private List<Media> _searchItems;
        private string _searchTerm = "";
        /// <summary>
        /// An empty id means no category filter, matching the ALL entry whose Id is also empty.
        /// </summary>
        private string _categoryID = "";
        private string _categoryName = "";
        private bool _isBusy;
        private List<CategoryObj> _categories;

        MvxCommand _refreshCommand;
        public SearchMediaViewModel(IMediaService mediaService, ISQLDataService sqlDataService, IMvxMessenger messanger, IMvxTextProvider builder, IErrorHandler handler)
        {
            _mediaRestService = mediaService;
            _sqlDataService = sqlDataService;
            _messanger = messanger;
            _builder = builder;
            _errorHandler = handler;
            // Setting the property rather than the field runs SearchTermChanged, so a query with
            // an empty term and category already runs here, before the categories exist.
            CategoryID = "";

            //fill cateogry panel
            List<CategoryObj> cat = new List<CategoryObj>();
            // The first entry clears the filter; every other Id is passed unchanged to the
            // category query and is also the key of its label in the SearchMediaViewModel
            // resource.
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("ALL", "SearchMediaViewModel"),
                Id = ""
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("121_", "SearchMediaViewModel"),
                Id = "121_"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("122_", "SearchMediaViewModel"),
                Id = "122_"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("123_", "SearchMediaViewModel"),
                Id = "123_"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("131_", "SearchMediaViewModel"),
                Id = "131_"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("132_", "SearchMediaViewModel"),
                Id = "132_"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("133_", "SearchMediaViewModel"),
                Id = "133_"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("17__", "SearchMediaViewModel"),
                Id = "17__"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("199_", "SearchMediaViewModel"),
                Id = "199_"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("2121", "SearchMediaViewModel"),
                Id = "2121"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("2131", "SearchMediaViewModel"),
                Id = "2131"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("2141", "SearchMediaViewModel"),
                Id = "2141"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("2151", "SearchMediaViewModel"),
                Id = "2151"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("2311", "SearchMediaViewModel"),
                Id = "2311"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("2990", "SearchMediaViewModel"),
                Id = "2990"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("3___", "SearchMediaViewModel"),
                Id = "3___"
            });
            cat.Add(new CategoryObj
            {
                Name = GetLocelizedString("4___", "SearchMediaViewModel"),
                Id = "4___"
            });
            // Assigned once the list is complete, so the view gets a single change notification
            // for all entries.
            Categories = cat;
            // Set directly rather than through DoCategoryCommand, so the label shows ALL without
            // another query.
            CategoryName = GetLocelizedString("ALL", "SearchMediaViewModel");
            // When the cache is filled, this replaces the result of the query run by the
            // CategoryID assignment with all saved medias.
            DownLoadMedia();
        }
        public void Init(bool isChooseToCompare, bool isFirstMedia)
        {
            _isChooseToCompare = isChooseToCompare;
            _isFirstMedia = isFirstMedia;
        }

        public string GetLocelizedString(string key, string typeKey)
        {
            return _builder.GetText("AlmeRen", typeKey, key).ToString();
        }

        private void LocalizeViewModel()
        {
        }

        #region INotif Properties
        public List<Media> SearchItems
        {
            get { return _searchItems; }
            set
            {
                // Every assignment clears IsBusy, so any query or cache load that sets the list
                // also ends the busy state.
                _searchItems = value;
                RaisePropertyChanged("SearchItems");
                IsBusy = false;
            }
        }

        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged(() => IsBusy); }
        }

        public string SearchTerm
        {
            get { return _searchTerm; }
            // The new term is queried together with the current CategoryID.
            set { _searchTerm = value; RaisePropertyChanged(() => SearchTerm); SearchTermChanged(); }
        }

        public List<CategoryObj> Categories
        {
            get { return _categories; }
            set { _categories = value; RaisePropertyChanged(() => Categories); }
        }

        public string CategoryID
        {
            get { return _categoryID; }
            // Changing the category reruns the search with the current term, so term and category
            // filter together.
            set { _categoryID = value; RaisePropertyChanged(() => CategoryID); SearchTermChanged(); }
        }

        public string CategoryName
        {
            get { return _categoryName; }
            set { _categoryName = value; RaisePropertyChanged(() => CategoryName); }
        }
        #endregion

        #region commands 
        /// <summary>
        /// A new command is created on each read of the property.
        /// </summary>
        public ICommand CategoryCommand =>
            new MvxCommand<CategoryObj>(category => DoCategoryCommand(category));

        public void DoCategoryCommand(CategoryObj cat)
        {
            // CategoryID goes first because its setter runs the query; CategoryName only updates
            // the shown label.
            CategoryID = cat.Id;
            CategoryName = cat.Name;
        }

        /// <summary>
        /// the command that will be wiev item click
        /// </summary>
        public ICommand DetailCommand
        {
            get
            {
                // The mode is chosen on every read, so a binding that reads the command before
                // Init gets the detail-tabs version.
                if (_isChooseToCompare)
                    return new MvxCommand<Media>(media => DoDetailComapre(media));
                else
                    return new MvxCommand<Media>(media => ShowViewModel<TabbMainViewModel>(new { mediaCode = media.MediaCode.ToString() }), item => true);
            }
        }

        /// <summary>
        /// The message carries the media and _isFirstMedia so the receiver knows which of the two
        /// compared slots to fill; the picker then closes itself.
        /// </summary>
        private void DoDetailComapre(Media media)
        {
            _messanger.Publish(new MediaPickerMessanger(this, media, _isFirstMedia));
            Close(this);
        }

        public ICommand RefreshCommand
        {
            get
            {
                _refreshCommand = _refreshCommand ?? new MvxCommand(DoRefreshCommand);
                return _refreshCommand;
            }
        }

        /// <summary>
        /// Reloads the full cached list, dropping the term and category filter from the shown items
        /// while SearchTerm and CategoryID keep their values.
        /// </summary>
        private void DoRefreshCommand()
        {//when user click refresch from NotLoadDataLayout (comparison did not load)
            DownLoadMedia();
        }

        MvxCommand _searchCommand;
        public ICommand SearchCommand
        {
            get
            {
                _searchCommand = _searchCommand ?? new MvxCommand(DoSearchCommand);
                return _searchCommand;
            }
        }

        private void DoSearchCommand()
        {
        }

        #endregion

        /**
         Download cached medias from DB
         **/
        public async void DownLoadMedia()
        {
            // Nothing changes when the cache is not filled, so the last list stays in place.
            if (_mediaRestService.IsDataSaved())
            {
                SearchItems = _mediaRestService.GetSavedMedias();
            }
        }

        /**
           * Called when user typed in searchterm
           **/
        public void SearchTermChanged()
        {
            // Published on every term or category change, before the query runs.
            _messanger.Publish(new SearchViewNeedInput(this));
            MCLog.LOG("TEST :" + CategoryID);
            SearchItems = _sqlDataService.GetAllFromSearchStringWithCategory(SearchTerm, CategoryID);
        }
    }
}
