/*
 * Runs the same check-then-download flow as the startup screen. The constructor runs CheckMedia,
 * which goes straight to MainViewModel when saved data needs no update and otherwise calls
 * DownloadMedia. A failed media download shows Refresh, and also Continue when saved data exists;
 * Continue navigates to MainViewModel.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using AlmeRen.Core.Services;
using AlmeRen.Core.ViewModels;


namespace AlmeRen.Core
{
    public class  FetchViewModel : BaseViewModel
    {
        private readonly IPlatformHelper _plattformHelper;
        private readonly IMediaService _mediaService;
        private bool _showContinue;
        private bool _showRefresh;
        


        public FetchViewModel(IMediaService mediaService, IPlatformHelper plattformHelper)
        {
            _mediaService = mediaService;
            _plattformHelper = plattformHelper;
            // Runs unawaited, so construction finishes before the update check returns.
            CheckMedia();

        }

        public async void CheckMedia()
        {

            
            MCLog.LOG("dasdasdasd Succes status code ");
            ShowRefresh = false;
            ShowContinue = false;


            if (_mediaService.IsDataSaved())
            {
                MCLog.LOG("Check if needs update ");
                // The update date stored by the platform helper is passed to the service, which
                // decides whether it is stale; true means download again.
                if (await _mediaService.GetRevisonDateNeedsUpdate(_plattformHelper.GetUpdateDate()))
                {
                    DownloadMedia();

                }
                else
                {
                    ShowViewModel<MainViewModel>();

                }
            }
            else
            {
                DownloadMedia();

            }
            
        }

        private async void DownloadMedia()
        {
            MCLog.LOG("Download media");

            if (await _mediaService.DownloadMedias())
            {
                DownloadRegion();
            }
            else
            {
                ShowRefresh = true;
                // Continue is shown only when earlier data is saved, which lets the user proceed
                // with that data despite the failed download.
                if (_mediaService.IsDataSaved())
                    ShowContinue = true;
            }
        }

    

        private async void DownloadRegion()
        {
            MCLog.LOG("Download Region");
        }




        #region presentation properties

        public bool ShowContinue
        {
            get { return _showContinue; }
            set
            {
                _showContinue = value;
                RaisePropertyChanged(() => ShowContinue);
            }
        }

        public bool ShowRefresh
        {
            get { return _showRefresh; }
            set
            {
                _showRefresh = value;
                RaisePropertyChanged(() => ShowRefresh);
            }
        }




        #endregion

        #region Commands

        #region Refresh command

        private MvxCommand _refreshCommand;
        public ICommand RefreshCommand
        {

            get
            {
                _refreshCommand = _refreshCommand ?? new MvxCommand(DoRefreshCommand);
                return _refreshCommand;


            }
        }
        private void DoRefreshCommand()
        {
            // Retries only the download step: unlike CheckMedia, it skips the update check and
            // does not hide the buttons first.
            DownloadMedia();
        }

        #endregion

        #region Continue command

        private MvxCommand _continueCommand;
        public ICommand ContinueCommand
        {

            get
            {
                _continueCommand = _continueCommand ?? new MvxCommand(DoContinueCommand);
                return _continueCommand;


            }
        }
        private void DoContinueCommand()
        {
            ShowViewModel<MainViewModel>();
        }


        #endregion


        #endregion


    }
}
