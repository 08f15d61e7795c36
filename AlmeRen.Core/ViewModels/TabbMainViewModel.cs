/*
 * Hosts the detail and comparison view models for one media code as child view models, so the
 * tabbed view binds both from a single parent. Init must run before the children exist; it builds
 * both from the same media code and the injected services. Tapping a detail item whose key
 * mentions the home page opens its value in a web browser.
 */
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using MvvmCross.Plugins.WebBrowser;
using System;
using System.Windows.Input;
using AlmeRen.Core.Services;
using AlmeRen.Core.XmlObjects;

namespace AlmeRen.Core.ViewModels
{
    public class TabbMainViewModel : BaseViewModel
    {
        private readonly IMvxWebBrowserTask _webBrowser;
        private readonly IMediaService _mediaRestService;
        private readonly IMvxTextProvider _builder;
        private readonly IScreenSize _screenSize;
        private readonly IErrorHandler _errorHandler;


        private string _mediaCode;

        //viewmodels som ska finnas i detta webbview!
        private DetailViewModel _childDetailViewModel;
        private CompareViewModel _childComapreViewModel;

        public TabbMainViewModel(IMediaService mediaRestSerivce, IMvxWebBrowserTask webBrowser, IMvxTextProvider builder, IScreenSize screenSize, IErrorHandler errorHandler)
        {
            _mediaRestService = mediaRestSerivce;
            _screenSize = screenSize;
            _errorHandler = errorHandler;
            _webBrowser = webBrowser;
            _builder = builder;
        }

        public void Init(string mediaCode)
        {
            _mediaCode = mediaCode;
            // Each call replaces both children, raising a change notification for each.
            ChildDetailViewModel = new DetailViewModel(_mediaRestService, _mediaCode, _builder, _errorHandler);
            ChildCompareViewModel = new CompareViewModel(_mediaRestService, _builder, _screenSize, _mediaCode);
        }

        #region INotifications Properties
        public DetailViewModel ChildDetailViewModel
        {
            get { return _childDetailViewModel; }
            set { _childDetailViewModel = value; RaisePropertyChanged(() => ChildDetailViewModel); }
        }

        public CompareViewModel ChildCompareViewModel
        {
            get { return _childComapreViewModel; }
            set { _childComapreViewModel = value; RaisePropertyChanged(() => ChildCompareViewModel); }
        }
        #endregion
        #region commands
        public ICommand DetailClickCommand
        {
            // A new command is built on each read of the property.
            get => new MvxCommand<Item>(item => DoDetailClickCommand(item));
        }

        /// <summary>
        /// Opens the home page of a clicked detail item
        /// </summary>
        /// <param name="item"></param>
        private void DoDetailClickCommand(Item item)
        {
            if (item.Key.Contains("Home page"))
            {
                string url = "http://" + item.Value;
                _webBrowser.ShowWebPage(url);
            }
        }
        #endregion

    }
}
