/*
 * Performs a GET against a base URL plus addon, with an optional query string, and turns the JSON
 * body into the requested type. A non-success status or any thrown exception is logged and shown
 * to the user as a localized error popup built from the Shared resource. MediaService calls this
 * for every download, always with an empty parameter dictionary.
 */
using MvvmCross.Localization;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Net.Http;
using System.Threading.Tasks;

namespace AlmeRen.Core.Services
{
    public class RestClientService : IRestClientService
    {
        private readonly IErrorHandler _errorHandler;
        private readonly IMvxTextProvider _builder;

        public RestClientService(IErrorHandler errorhandler, IMvxTextProvider builder)
        {
            _builder = builder;
            _errorHandler = errorhandler;
        }

        public string GetLocelizedString(string key, string typeKey)
        {
            return _builder.GetText("AlmeRen", typeKey, key).ToString();
        }

        public async Task<T> GetAsync<T>(IDictionary<string, object> parameters, string baseUrl, string urlAddon) where T : new()
        {
            // The full path sits in BaseAddress and the request passes only the query string, so
            // with no parameters the GET goes to base plus addon unchanged.
            HttpClient httpClient = new HttpClient
            {
                BaseAddress = new Uri(baseUrl + urlAddon)
            };

            string urlWithParams = "";
            // Pairs are appended as given, each followed by '&', and a null value gives an empty
            // one: {a: 1, b: null} becomes ?a=1&b=&. Keys and values must already be URL-safe.
            if (parameters.Count != 0)
            {
                urlWithParams += "?";
                foreach (var item in parameters)
                {
                    urlWithParams += item.Key + "=" + item.Value?.ToString() + "&";
                }
            }
            MCLog.LOG("Geturl : " + baseUrl + urlAddon + urlWithParams);
            try
            {
                HttpResponseMessage response = await httpClient.GetAsync(urlWithParams);
                if (!response.IsSuccessStatusCode)
                {
                    MCLog.LOG("HttpClient error ststus code: " + response.StatusCode.ToString());
                    string errorMessage = await response.Content.ReadAsStringAsync();
                    MCLog.LOG("ErrorMessage : " + errorMessage);
                    // The body is only logged; the user sees the generic localized message, not
                    // the server's text.
                    _errorHandler.ShowPopUpViewWithMessageAndTitle(GetLocelizedString("ErrorTitle", "Shared"), GetLocelizedString("ErrorMessage", "Shared"),GetLocelizedString("Close", "Shared"));
                }
                else
                {
                    MCLog.LOG("HttpClient Succes status code " + response.StatusCode.ToString());
                    var jsonString = await response.Content.ReadAsStringAsync();
                    T model = JsonConvert.DeserializeObject<T>(jsonString);
                    return model;
                }
            }
            catch (Exception ex)
            {
                MCLog.LOG("Exception : " + ex.Message);
                _errorHandler.ShowPopUpViewWithMessageAndTitle(GetLocelizedString("ErrorTitle", "Shared"), GetLocelizedString("ErrorMessage", "Shared"),GetLocelizedString("Close", "Shared"));
            }
            return JsonConvert.DeserializeObject<T>(null);

        }
    }
}
