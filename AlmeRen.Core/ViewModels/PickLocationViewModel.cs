/*
 * Lets the user narrow the cached medias by typing a city search term or a region id, and opens
 * the tab view for a tapped media. The list starts from the local cache when the media service
 * reports both tables filled; otherwise it stays null until one of the filters is set. Each filter
 * setter stores the value, notifies the view and at once replaces SearchItems with a fresh
 * database query.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;
using MvvmCross.Plugins.WebBrowser;
using AlmeRen.Core.Services;
using AlmeRen.Core.Services.Messangers;
using AlmeRen.Core.Services.SQLServices;
using AlmeRen.Core.XmlObjects;

namespace AlmeRen.Core.ViewModels
{
    public class PickLocationViewModel : BaseViewModel
    {
        /// <summary>
        /// Used here only for cached reads; this view model starts no downloads.
        /// </summary>
        private readonly IMediaService _mediaRestService;
        private readonly IMvxMessenger _messanger;
        private readonly IMvxTextProvider _builder;
        private readonly IErrorHandler _errorHandler;
        private readonly ISQLDataService _sqlDataService;

        private MvxCommand _closeCommand;
        private MvxCommand _refreshCommand;
        private bool _isBusy;
        private string _regionId = "";
        private string _searchTerm = "";
        private List<Media> _searchItems;

        public PickLocationViewModel(IMediaService mediaService, ISQLDataService sqlDatService, IMvxMessenger messanger, IMvxTextProvider builder, IErrorHandler errorHandler)
        {
            _mediaRestService = mediaService;
            _sqlDataService = sqlDatService;
            _messanger = messanger;
            _errorHandler = errorHandler;
            _builder = builder;
            // DownLoadMedia contains no await, so the cached list is already assigned when the
            // constructor returns.
            DownLoadMedia();
        }

        public async void DownLoadMedia()
        {
            if (_mediaRestService.IsDataSaved())
            {
                SearchItems = _mediaRestService.GetSavedMedias();

            }
        }

        /// <summary>
        /// When nothing is cached, a new empty Region is returned rather than null.
        /// </summary>
        public Region GetRegionFromID(int id)
        {
            if (_mediaRestService.IsDataSaved())
            {
                return _mediaRestService.GetRegionFromID(id);
            }
            return new Region();
        }
        /**
          Called when user typed in searchterm
          **/
        public void SearchTermChanged()
        {
            // Reads the backing field, which the SearchTerm setter assigns before calling this.
            SearchItems = _sqlDataService.GetAllMediaFromCity(_searchTerm);
        }

        /**
        Called when user typed in regionid
        **/
        public void RegionIdChanged()
        {
            // Only the region id filters this query, so it replaces whatever list the search term
            // produced; the two filters do not combine.
            SearchItems = _sqlDataService.GetAllMediaFromRegionId(_regionId);
        }

        public string GetLocelizedString(string key, string typeKey)
        {
            // The second argument picks the resource file (namespace "AlmeRen", type name) and the
            // first the key inside it.
            return _builder.GetText("AlmeRen", typeKey, key).ToString();
        }

        private void LocalizeViewModel()
        {
        }

        #region Commands
        public ICommand CloseCommand
        {
            get
            {
                // Created on first access and reused afterwards, so bindings always get the same
                // instance.
                _closeCommand = _closeCommand ?? new MvxCommand(DoCloseCommand);
                return _closeCommand;
            }
        }

        private void DoCloseCommand()
        {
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

        private void DoRefreshCommand()
        {//when user click refresch from NotLoadDataLayout 

        }

        /// <summary>
        /// the command that will be wiev item click
        /// </summary>
        public ICommand DetailCommand =>
            new MvxCommand<Media>(media => DoDetailCommand(media));

        /// <summary>
        /// The code travels as the anonymous object's mediaCode property, which matches the
        /// parameter of TabbMainViewModel.Init.
        /// </summary>
        private void DoDetailCommand(Media media)
        {
            ShowViewModel<TabbMainViewModel>(new { mediaCode = media.MediaCode.ToString() });
        }
        #endregion
        #region INotifications Properties
        public bool IsBusy
        {
            get { return _isBusy; }
            set { _isBusy = value; RaisePropertyChanged(() => IsBusy); }
        }

        public string RegionId
        {
            get { return _regionId; }
            // The value is stored and announced before the query runs, so RegionIdChanged sees the
            // new id.
            set { _regionId = value; RaisePropertyChanged(() => RegionId); RegionIdChanged(); }
        }

        public string SearchTerm
        {
            get { return _searchTerm; }
            set { _searchTerm = value; RaisePropertyChanged(() => SearchTerm); SearchTermChanged(); }
        }

        public List<Media> SearchItems
        {
            get { return _searchItems; }
            set { _searchItems = value; RaisePropertyChanged("SearchItems"); }
        }
        #endregion
    }
}
