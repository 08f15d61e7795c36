/*
 * Loads the detail of one media by its code. The constructor starts StartDownloadMedia, which asks
 * the media service for the record; when the reply holds a MediaLight section, it publishes that
 * section's key/value list and its TSInfo text. The thumbnail URL is built afterwards from two
 * "Shared" localized pieces around the media code, whether the download succeeded or failed.
 */
using System;
using System.Collections.Generic;
using System.Xml.Serialization;
using MvvmCross.Core.ViewModels;
using MvvmCross.Localization;
using MvvmCross.Platform;
using AlmeRen.Core.Services;
using AlmeRen.Core.ViewModels;
using AlmeRen.Core.XmlObjects;

namespace AlmeRen.Core.ViewModels
{
  public class DetailViewModel : BaseViewModel
  {
    private readonly IMediaService _mediaRestService;
    private readonly IMvxTextProvider _builder;
    private readonly IErrorHandler _errorHandler;
    private string _mediaCode;
    private string _tsInfo;
    private bool _isBusy;
    private bool _isBusy2;
    private List<Item> _mediaList;
    private string _imageSource;

    /// <summary>
    /// mediaCode is stored and used for both the request and the thumbnail URL; the download starts
    /// without being awaited.
    /// </summary>
    public DetailViewModel(IMediaService mediaRestService, string mediaCode, IMvxTextProvider builder, IErrorHandler errorHandler)
    {
      _mediaRestService = mediaRestService;
      _mediaCode = mediaCode;
      _builder = builder;
      _errorHandler = errorHandler;


      StartDownloadMedia();
    }



    #region GetLocelisedString

    public string GetLocelizedString(string key, string typeKey)
    {
      return _builder.GetText("AlmeRen", typeKey, key).ToString();

    }


    private void LocalizeViewModel()
    {

    }

    #endregion
    public async void StartDownloadMedia()
    {
      var result = await _mediaRestService.DownloadMediaWithId(_mediaCode);
      // MediaLight is null when the response holds another section; that counts as no success.
      if (result?.Response?.MediaLight != null)
      {
        MediaList = result.Response.MediaLight.List;
        MCLog.LOG("tT : " + result.Response.MediaLight.TSInfo);

        TsInfo = result.Response.MediaLight.TSInfo;
      }
      else
      {
        MCLog.LOG("nOT SUCCESS");

      }

      // Example: with code "123", the URL is the ThumbnailRequestURL text + "123" + the
      // ThumbnailRequestURLAddon text. It is set even when the download failed.
      ImageSource = GetLocelizedString("ThumbnailRequestURL", "Shared") + _mediaCode + GetLocelizedString("ThumbnailRequestURLAddon", "Shared");
    }

    #region presentation properties

    public string TsInfo
    {
      get { return _tsInfo; }
      set
      {
        _tsInfo = value;
        RaisePropertyChanged(() => TsInfo);
      }
    }

    public bool IsBusy
    {
      get { return _isBusy; }
      set
      {
        _isBusy = value;
        RaisePropertyChanged(() => IsBusy);
      }
    }

    public bool IsBusy2
    {
      get { return _isBusy2; }
      set
      {
        _isBusy2 = value;
        RaisePropertyChanged(() => IsBusy2);
      }
    }
    public List<Item> MediaList
    {
      get { return _mediaList; }
      set
      {
        // A null list is ignored and the previous list is kept, but PropertyChanged is still
        // raised so the bindings refresh.
        if (value != null)
        {
          _mediaList = value;
        }


        RaisePropertyChanged(() => MediaList);
      }
    }

    public string ImageSource
    {
      get { return _imageSource; }
      set
      {
        _imageSource = value;
        RaisePropertyChanged(() => ImageSource);
      }
    }

        #endregion
    }
}
