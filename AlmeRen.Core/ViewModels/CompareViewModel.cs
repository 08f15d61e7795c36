/*
 * Builds the image URLs for a media comparison screen. Both the constructor and Init call
 * DownloadImageSource. It joins localized URL bases from the "Shared" texts with the media codes,
 * screen width and height, a language suffix and a random number. With no second code it fills
 * four sources for one media at the compare height; with two codes it fills five: the combined
 * request, plus a Two-base and a One-base image for each media. MvvmCross calls Init after
 * construction, so Init's URLs are the ones the bound views end up with.
 */
using System;
using System.Xml.Serialization;
using MvvmCross.Localization;
using MvvmCross.Plugins;
using AlmeRen.Core.Services;

namespace AlmeRen.Core.ViewModels
{
    public class CompareViewModel : BaseViewModel
    {

        private readonly IMediaService _mediaRestService;
        private string _mediaCodeOne;
        private readonly IMvxTextProvider _builder;
        private readonly IScreenSize _screenSize;
        /// <summary>
        /// These two fields hold Init's raw arguments; a null _mediaTwoCode selects the set of URLs
        /// for a single media.
        /// </summary>
        private string _mediaOneCode;
        private string _mediaTwoCode;



        //ACTIVITY INDICATOR
        private bool _isBusy;


        private string _imageSource;
        private string _imageSource2;
        private string _imageSource3;
        private string _imageSource4;
        private string _imageSource5;

        /// <summary>
        /// mediaCodeOne defaults to an empty string, and a null argument leaves _mediaCodeOne null.
        /// At construction _mediaTwoCode has not been set yet, so the single-media branch always
        /// runs here.
        /// </summary>
        public CompareViewModel(IMediaService mediaRestService, IMvxTextProvider builder, IScreenSize screensize, string mediaCodeOne=""){
            _mediaRestService = mediaRestService;
            _screenSize = screensize;
            if (mediaCodeOne != null) _mediaCodeOne = mediaCodeOne;
            _builder = builder;

            DownloadImageSource();


		}

      public void Init(string mediaOneCode, string mediaTwoCode)
      {

            _mediaOneCode = mediaOneCode;
            // The code is copied into _mediaCodeOne only when it is non-null, so the single-media
            // branch keeps the constructor's code if Init gets a null first code.
            if (mediaOneCode != null) _mediaCodeOne = mediaOneCode;
            _mediaTwoCode = mediaTwoCode;
            // Builds the URLs again with the codes given here, replacing those the constructor built.
            DownloadImageSource();

      }



    private void DownloadImageSource(){
            // Want to randomize the url to force a reload of the image since they might change the image, even if the URL is the same.
            var rnd = new Random();
            // Next(0,100) gives a value from 0 to 99. It is appended as a bare "&N" part, for
            // example "...&42", and every URL built in one call shares the same number.
            var some_Random_Number = rnd.Next(0,100);

            // Only a null second code picks the single-media layout; an empty string goes to the
            // two-media branch and sends an empty MediaCode2.
            if (_mediaTwoCode == null)
            {
                // Example with code "A", width 320 and compare height 200: base +
                // "MediaCode1=A&MediaCode2=&Width=320&Height=200" + language suffix + "&42".
                ImageSource = GetLocelizedString("CompareRequestURLBaseCompare", "Shared")+
                "MediaCode1=" + _mediaCodeOne + "&MediaCode2=&Width=" + _screenSize.DeviceWidth + "&Height=" + _screenSize.DeviceHeightCompare +
                    GetLocelizedString("CompareRequestURLLangAddon", "Shared") + "&" + some_Random_Number;
                ImageSource2 = GetLocelizedString("CompareRequestURLBaseTwo", "Shared")+
                "MediaCode=" + _mediaCodeOne + "&Width=" + _screenSize.DeviceWidth + "&Height=" + _screenSize.DeviceHeightCompare +
                    GetLocelizedString("CompareRequestURLLangAddon", "Shared") + "&" + some_Random_Number;
                ImageSource3 = GetLocelizedString("CompareRequestURLBaseOne", "Shared")+
                "MediaCode=" + _mediaCodeOne + "&Width=" + _screenSize.DeviceWidth + "&Height=" + _screenSize.DeviceHeightCompare +
                    GetLocelizedString("CompareRequestURLLangAddon", "Shared") + "&" + some_Random_Number;
                ImageSource4 = GetLocelizedString("CompareRequestURLBaseThree", "Shared")+
                "MediaCode=" + _mediaCodeOne + "&Width=" + _screenSize.DeviceWidth + "&Height=" + _screenSize.DeviceHeightCompare +
                    GetLocelizedString("CompareRequestURLLangAddon", "Shared") + "&" + some_Random_Number;

                // Written to the backing field directly, so this change to IsBusy raises no
                // PropertyChanged event.
                _isBusy = true;

            }
            else
            {
                // The two-media URLs use DeviceHeight instead of DeviceHeightCompare and take the
                // first code from _mediaOneCode.
                ImageSource = GetLocelizedString("CompareRequestURLBaseCompare", "Shared")+
                    "MediaCode1=" + _mediaOneCode + "&MediaCode2=" + _mediaTwoCode + "&Width=" + _screenSize.DeviceWidth + "&Height=" + _screenSize.DeviceHeight +
                    GetLocelizedString("CompareRequestURLLangAddon", "Shared")+ "&" + some_Random_Number;
                ImageSource2 = GetLocelizedString("CompareRequestURLBaseTwo", "Shared")+
                    "MediaCode=" + _mediaOneCode + "&Width=" + _screenSize.DeviceWidth + "&Height=" + _screenSize.DeviceHeight +
                    GetLocelizedString("CompareRequestURLLangAddon", "Shared")+ "&" + some_Random_Number;
                // ImageSource3 and ImageSource5 repeat the bases of ImageSource2 and ImageSource4
                // for the second media, so each media gets one Two-base and one One-base image.
                // ImageSource5 is set only in this branch.
                ImageSource3 = GetLocelizedString("CompareRequestURLBaseTwo", "Shared")+
                    "MediaCode=" + _mediaTwoCode + "&Width=" + _screenSize.DeviceWidth + "&Height=" + _screenSize.DeviceHeight +
                    GetLocelizedString("CompareRequestURLLangAddon", "Shared")+ "&" + some_Random_Number;
                ImageSource4 = GetLocelizedString("CompareRequestURLBaseOne", "Shared")+
                    "MediaCode=" + _mediaOneCode + "&Width=" + _screenSize.DeviceWidth + "&Height=" + _screenSize.DeviceHeight +
                    GetLocelizedString("CompareRequestURLLangAddon", "Shared")+ "&" + some_Random_Number;
                ImageSource5 = GetLocelizedString("CompareRequestURLBaseOne", "Shared")+
                    "MediaCode=" + _mediaTwoCode + "&Width=" + _screenSize.DeviceWidth + "&Height=" + _screenSize.DeviceHeight +
                    GetLocelizedString("CompareRequestURLLangAddon", "Shared")+ "&" + some_Random_Number;
            }

    }


        #region presentation properties

        public bool IsBusy
        {
            get { return _isBusy; }
            set
            {
                _isBusy = value;
                RaisePropertyChanged(() => IsBusy);
            }
        }


        /// <summary>
        /// Each ImageSource setter raises PropertyChanged, so a bound image view picks up each new
        /// URL that DownloadImageSource assigns.
        /// </summary>
        public string ImageSource{
            get { return _imageSource; }
            set
            {
                _imageSource = value;
                RaisePropertyChanged(() => ImageSource);
            }
        }

        public string ImageSource2{
            get { return _imageSource2; }
            set
            {
                _imageSource2 = value;
                RaisePropertyChanged(() => ImageSource2);
            }
        }

        public string ImageSource3{
            get { return _imageSource3; }
            set
            {
                _imageSource3 = value;
                RaisePropertyChanged(() => ImageSource3);
            }
        }

        public string ImageSource4{
            get { return _imageSource4; }
            set
            {
                _imageSource4 = value;
                RaisePropertyChanged(() => ImageSource4);
            }
        }

        public string ImageSource5{
            get { return _imageSource5; }
            set
            {
                _imageSource5 = value;
                RaisePropertyChanged(() => ImageSource5);
            }
        }

        #endregion
        #region GetLocelisedString

        public string GetLocelizedString(string key ,string typeKey)
        {
            // The arguments are in (key, type) order, the reverse of GetText's own
            // (namespace, type, key).
            return _builder.GetText("AlmeRen", typeKey, key).ToString();

        }


        private void LocalizeViewModel()
        {

        }

        #endregion
    }
}
