/*
 * Decides at startup whether local media data must be fetched before the main screen opens.
 * CheckMedia runs from the constructor and again on Refresh. When data is saved, it asks the media
 * service whether the stored update date is stale; otherwise it downloads straight away. Media is
 * downloaded first and regions second, and only when both succeed is the current time saved as the
 * update date before moving to MainViewModel. If either step fails, Refresh is shown, and Continue
 * is shown too if older data is still saved.
 */
using System;
using System.Windows.Input;
using MvvmCross.Core.ViewModels;
using AlmeRen.Core.Services;
using AlmeRen.Core.ViewModels;

namespace AlmeRen.Core
{
    public class DownloadViewModel : BaseViewModel
    {
        private readonly IMediaService _mediaService;
        private readonly IPlatformHelper _plattformHelper;
        private bool _showContinue;
        private bool _showRefresh;

      public DownloadViewModel(IMediaService mediaService, IPlatformHelper plattformHelper)
      {
        _mediaService = mediaService;
        _plattformHelper = plattformHelper;

        // The check is started without being awaited, so the constructor returns at the first
        // await and navigation happens later, once the service answers.
        CheckMedia();

      }

      public async void CheckMedia()
      {
        // Both buttons are hidden at the start of each check so that a retry does not leave the
        // old choices visible while the new attempt runs.
        ShowRefresh = false;
        ShowContinue = false;


        if (_mediaService.IsDataSaved())
        {
          MCLog.LOG("Check if needs update ");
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
          // Regions are fetched only after the media download succeeded, and the update date is
          // saved inside DownloadRegion, so a success with media alone never marks the data as
          // current.
          DownloadRegion();
        }
        else
        {
          ShowRefresh = true;
          if (_mediaService.IsDataSaved())
            ShowContinue = true;
        }
      }


      private  async void DownloadRegion()
      {
        MCLog.LOG("Download Region");

        if (await _mediaService.DownLoadRegions())
        {
          _plattformHelper.SaveUpdateDate(DateTime.Now);
          ShowViewModel<MainViewModel>();
        }
        else
        {
          ShowRefresh = true;
          if (_mediaService.IsDataSaved())
            ShowContinue = true;

        }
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
            CheckMedia();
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
