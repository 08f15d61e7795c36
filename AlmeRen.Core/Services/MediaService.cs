/*
 * Fetches data from the server through the REST client and caches region and media lists in the
 * local SQL store, which the view models then read back. Each download method looks up its URL
 * pieces in the localized Shared resource, shows a progress view, awaits the typed GET, and hides
 * the view again before returning. Regions and medias are cached by replacing the stored rows and
 * then setting a downloaded flag on the SQL service. A failed request is logged and reported as
 * false or null, while a failed revision check reports true so that the caller refetches.
 */
using MvvmCross.Localization;
using MvvmCross.Plugins.Messenger;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;
using AlmeRen.Core.Services.SQLServices;
using AlmeRen.Core.XmlObjects;

namespace AlmeRen.Core.Services
{
    public class MediaService : IMediaService
    {
        private readonly IRestClientService _restClientService;
        /// <summary>
        /// Overwritten at the start of each download method before that method's request reads it.
        /// </summary>
        private string _baseUrl;
        private IMvxTextProvider _builder;
        private IPlatformHelper _plattformHelper;
        private ISQLDataService _sqlDataService;

        public MediaService(IRestClientService restClientSerivce, IMvxTextProvider builder, IPlatformHelper plattformHelper, ISQLDataService sqlDataService)
        {
            _restClientService = restClientSerivce;
            _sqlDataService = sqlDataService;
            _plattformHelper = plattformHelper;
            _builder = builder;
        }

        /// <summary>
        /// Looks the key up in the resource file named by typeKey under the AlmeRen namespace;
        /// every URL and label in this class comes from the Shared file.
        /// </summary>
        public string GetLocelizedString(string key, string typeKey)
        {
            return _builder.GetText("AlmeRen", typeKey, key).ToString();
        }

        /**
          Called when activity starts
          will check if revision date had been changed since latest date
          **/
        public async Task<bool> GetRevisonDateNeedsUpdate(DateTime latestUpdate)
        {
            _baseUrl = GetLocelizedString("RevisonDateRequestURL", "Shared");
            // With an empty addon and an empty parameter dictionary, the request goes to the base
            // URL alone, with no query string.
            string urlLangAddon = "";
            IDictionary<string, object> param = new Dictionary<string, object>();

            _plattformHelper.ShowProgressView(GetLocelizedString("Loading", "Shared"));
            try
            {
                var result = await _restClientService.GetAsync<DateTime>(param, _baseUrl, urlLangAddon);

                MCLog.LOG("Latest date : " + latestUpdate.ToString());
                MCLog.LOG("date : " + result.ToString());

                _plattformHelper.HideProgressView();
                // Only a strictly later date counts, so a server date equal to latestUpdate gives
                // false.
                if (result > latestUpdate)
                {//has date changed
                    return true;
                }
                return false;
            }
            catch (Exception e)
            {
                MCLog.LOG("Get regions  Exception : " + e.Message);
            }

            // Reached only after a caught exception; answering true makes a failed check count as
            // needing an update.
            _plattformHelper.HideProgressView();
            return true;
        }

        public async Task<TSXML> DownloadMediaWithId(string mediaId)
        {
            _baseUrl = GetLocelizedString("DetailsRequestURL", "Shared");
            // The media id goes between the base URL and the Shared suffix: base B, id 42 and
            // suffix S give the address B42S.
            string urlAddon = mediaId + GetLocelizedString("DetailsRequestURLAddon", "Shared");
            IDictionary<string, object> param = new Dictionary<string, object>();

            _plattformHelper.ShowProgressView(GetLocelizedString("Loading", "Shared"));

            try
            {
                var result = await _restClientService.GetAsync<TSXML>(param, _baseUrl, urlAddon);
                _plattformHelper.HideProgressView();
                return result;
            }
            catch (Exception e)
            {
                MCLog.LOG("Get regions  Exception : " + e.Message);
            }
            _plattformHelper.HideProgressView();
            // Null tells the caller that the download failed; the progress view is hidden on both
            // paths.
            return null;
        }

        /// <summary>
        /// For downloading regions
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DownLoadRegions()
        {
            _baseUrl = GetLocelizedString("RegionListRequestURL", "Shared");
            string urlAddon = GetLocelizedString("CompareRequestURLLangAddon", "Shared");
            IDictionary<string, object> param = new Dictionary<string, object>();

            _plattformHelper.ShowProgressView(GetLocelizedString("Loading", "Shared"));

            try
            {
                var result = await _restClientService.GetAsync<TSXML>(param, _baseUrl, urlAddon);
                // A null result or a missing Response throws here and ends in the catch, so the
                // cached regions stay as they were and false is returned.
                AddRegionsItemsToDB(result.Response.RegionList);
                _plattformHelper.HideProgressView();
                return true;
            }
            catch (Exception e)
            {
                MCLog.LOG("Get regions  Exception : " + e.Message);
            }
            _plattformHelper.HideProgressView();
            return false;
        }



        /// <summary>
        /// För media som ska sparas i db.
        /// </summary>
        /// <returns></returns>
        public async Task<bool> DownloadMedias()
        {
            _baseUrl = GetLocelizedString("SearchRequestURL", "Shared");
            string urlAddon = "";
            IDictionary<string, object> param = new Dictionary<string, object>();

            _plattformHelper.ShowProgressView(GetLocelizedString("Loading", "Shared"));


            try
            {
                var result = await _restClientService.GetAsync<TSXML>(param, _baseUrl, urlAddon);
                // The whole search list replaces the cached medias; no parameters or addon are
                // sent.
                AddMediaItemsToDB(result.Response.MediaSearch.MediaList);
                _plattformHelper.HideProgressView();
                return true;
            }
            catch (Exception e)
            {
                MCLog.LOG("Getmedias  Exception : " + e.Message);
            }
            _plattformHelper.HideProgressView();
            return false;
        }

        private void AddMediaItemsToDB(List<Media> listan)
        {
            // Rows are deleted before inserting so that earlier rows are not kept next to the new
            // list, and the flag is set only after the insert has returned.
            _sqlDataService.DeleteAll();
            _sqlDataService.InsertaAll(listan);
            _sqlDataService.HasDownloadMedia = true;
        }

        private void AddRegionsItemsToDB(List<Region> listan)
        {
            // Uses the same replace-then-flag order as the media cache, applied to the region
            // table.
            _sqlDataService.DeleteRegions();
            _sqlDataService.InsertRegions(listan);
            _sqlDataService.HasDownloadRegion = true;
        }

        public List<Media> GetSavedMedias()
        {
            return _sqlDataService.GetAll();
        }

        public Region GetRegionFromID(int id)
        {
            return _sqlDataService.GetRegionWithId(id);
        }

        /// <summary>
        /// View models check this before reading the cache; both counts come from the SQL service.
        /// </summary>
        public bool IsDataSaved()
        {
            // Requires at least one row in each table.
            if (_sqlDataService.CountMedia > 0 && _sqlDataService.CountRegion > 0)
            {
                MCLog.LOG("Data is saved!");
                return true;
            }
            MCLog.LOG("Data is not saved");
            return false;
        }
    }
}
