/*
 * Home screen where the user picks two media and opens a comparison, searches media or picks a
 * location. It subscribes to MediaPickerMessanger on the main thread, and each message fills the
 * first or second compare slot and its title. Compare navigates only when both slots hold media,
 * and it passes their codes to CompareViewModel's Init. The button titles start as localized texts
 * from the MainViewModel section and change to media names as picks arrive.
 */
using System;
using AlmeRen.Core.Services;
using AlmeRen.Core.Services.Messangers;
using AlmeRen.Core.ViewModels;
using AlmeRen.Core.XmlObjects;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;
using System.Windows.Input;

namespace AlmeRen.Core.ViewModels
{
  public class MainViewModel : BaseViewModel
  {
    private readonly IMediaService _mediaService;
    private readonly IMvxMessenger _messanger;
    private readonly IMvxTextProvider _builder;
    /// <summary>
    /// The token must stay referenced for the subscription to keep delivering, because the
    /// MvvmCross messenger holds subscriptions weakly by default.
    /// </summary>
    private readonly MvxSubscriptionToken _token;


    private Media compareOneMedia;
    private Media compareTwoMedia;

    public MainViewModel(IMediaService mediaService, IMvxMessenger messanger, IMvxTextProvider builder)
    {
      _mediaService = mediaService;
      _messanger = messanger;
      _builder = builder;

      // The subscription is made in the constructor, so picks made on the search screen reach this
      // instance while it is alive.
      _token = _messanger.SubscribeOnMainThread<MediaPickerMessanger>(OnMediaPickerMessageRecived);
      LocalizeViewModel();

            CheckMedia();




    }

   


        public async void CheckMedia()
        {

            MCLog.LOG("HttpClient Succes status code ");

        }



    #region GetLocelisedString

    public string GetLocelizedString(string key, string typeKey)
    {
      return _builder.GetText("AlmeRen", typeKey, key).ToString();

    }


    private void LocalizeViewModel()
    {
      // These values go straight to the backing fields, so no change event fires; this runs in the
      // constructor, before any view is bound.
      _compareOneTitle = GetLocelizedString("CompareSelect1", "MainViewModel");
      _compareTwoTitle = GetLocelizedString("CompareSelect2", "MainViewModel");
      _locationName = GetLocelizedString("SelectLocation", "MainViewModel");
    }
    #endregion

    #region Presentation properties

    string _locationName = "";
    public string LocationName
    {
      get { return _locationName; }
      set
      {
        _locationName = value;
        RaisePropertyChanged(() => LocationName);


      }
    }

    string _compareOneTitle = "";
    public string CompareOneTitle
    {
      get { return _compareOneTitle; }
      set
      {
        _compareOneTitle = value;
        RaisePropertyChanged(() => CompareOneTitle);


      }
    }

    string _compareTwoTitle = "";
    public string CompareTwoTitle
    {
      get { return _compareTwoTitle; }
      set
      {
        _compareTwoTitle = value;
        RaisePropertyChanged(() => CompareTwoTitle);


      }
    }

    /// <summary>
    /// The text is built on first read and then cached, so its year is the current year at that
    /// first read and does not change afterwards for this instance.
    /// </summary>
    string _copyright = "";
    public string AutoCopyright
    {
      get
      {
        if (_copyright == "")
        {
          _copyright = "© Northwind Research, Sweden + Contoso Media © " + DateTime.Today.Year;
        }
        return _copyright;
      }
    }

    #endregion

    #region Commands

    #region Search Commands

    private MvxCommand _searchButtonCommand;
    public ICommand SearchButtonCommand
    {
      get
      {
        _searchButtonCommand = _searchButtonCommand ?? new MvxCommand(DoSearchButtonCommand);
        return _searchButtonCommand;
      }
    }
    private void DoSearchButtonCommand()
    {
      ShowViewModel<SearchMediaViewModel>();
    }


    #endregion

        #region Location search

        private MvxCommand _locationCommand;
        public ICommand LocationCommand
        {
            get
            {
                _locationCommand = _locationCommand ?? new MvxCommand(DoLocationCommand);
                return _locationCommand;
            }
        }
        private void DoLocationCommand()
        {
            ShowViewModel<PickLocationViewModel>();
        }

        #endregion

    #region Compare Commands

    private MvxCommand _compareCommand;
    public ICommand ComapreCommand
    {
      get
      {
        _compareCommand = _compareCommand ?? new MvxCommand(DoCompareCommand);
        return _compareCommand;
      }
    }
    private void DoCompareCommand()
    {
      // If either slot is empty, the command does nothing. The anonymous object's property names
      // must match Init's parameters, mediaOneCode and mediaTwoCode.
      if (compareOneMedia != null && compareTwoMedia != null)
      {
        ShowViewModel<CompareViewModel>(new { mediaOneCode = compareOneMedia.MediaCode, mediaTwoCode = compareTwoMedia.MediaCode });
      }


    }



    private MvxCommand _compareOneCommand;
    public ICommand CompareOneCommand
    {
      get
      {
        _compareOneCommand = _compareOneCommand ?? new MvxCommand(DoCompareOneComand);
        return _compareOneCommand;
      }
    }
    public void DoCompareOneComand()
    {
      // isFirstMedia tells the search screen which slot to fill, and the answer comes back as a
      // MediaPickerMessanger.
      ShowViewModel<SearchMediaViewModel>(new { isChooseToCompare = true, isFirstMedia = true });
    }


    private MvxCommand _compareTwoCommand;
    public ICommand CompareTwoCommand
    {
      get
      {
        _compareTwoCommand = _compareTwoCommand ?? new MvxCommand(DoCompareTwoCommand);
        return _compareTwoCommand;
      }
    }
    public void DoCompareTwoCommand()
    {
      ShowViewModel<SearchMediaViewModel>(new { isChooseToCompare = true, isFirstMedia = false });
    }



    #endregion

    #endregion

    private void OnMediaPickerMessageRecived(MediaPickerMessanger mediaMessage)
    {
      // IsFirstMedia routes the pick: true replaces compareOneMedia and CompareOneTitle, false
      // replaces the second slot. A later pick for the same slot overwrites the earlier one.
      if (mediaMessage.IsFirstMedia)
      {
        this.compareOneMedia = mediaMessage.MediaObj;
        // The title goes through the notifying setter, so bound buttons update, unlike the initial
        // localized titles.
        CompareOneTitle = compareOneMedia.MediaName;
      }
      else
      {
        this.compareTwoMedia = mediaMessage.MediaObj;
        CompareTwoTitle = compareTwoMedia.MediaName;
      }
    }
  }
}
