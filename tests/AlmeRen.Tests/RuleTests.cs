using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using AlmeRen.Core;
using AlmeRen.Core.Services;
using AlmeRen.Core.Services.SQLServices;
using AlmeRen.Core.ViewModels;
using AlmeRen.Core.XmlObjects;
using AlmeRen.Device;
using AlmeRen.Droid;
using AlmeRen.Server;
using MvvmCross.Localization;
using Newtonsoft.Json.Linq;
using SQLite;
using Xunit;

namespace AlmeRen.Tests
{
    /// <summary>The rules the jobs rest on, through the app's services with the server's data.</summary>
    public class RuleTests : IMvxTextProvider, IPlatformHelper, IErrorHandler, IRestClientService, ISqliteConnectionService
    {
        /// <summary>
        /// One in-memory database for the whole test; every Store call and every service reach it
        /// through GetAsyncConnection.
        /// </summary>
        private readonly SQLiteConnection _connection = new SQLiteConnection(":memory:");
        private readonly List<string> _popups = new List<string>();
        /// <summary>
        /// Each stubbed request returns what this gives, cast to the asked type; a throw here comes
        /// out of GetAsync itself.
        /// </summary>
        private Func<object> _serverAnswer;

        /// <summary>An outlet in two categories, in a region whose code holds region 4's code.</summary>
        private static readonly Media Aargauer = new Media { MediaCode = "1009", MediaName = "Aargauer Bote", City = "Aarau", PublishingRegion = "Jura",
            CategoryList = new List<string> { "1311", "2121" }, MediaRegionList = new List<MediaRegion> { new MediaRegion { RegionCode = "14", ReachPct = "7,5" } } };

        /// <summary>
        /// Adds the first outlets and regions of data.json to the shared database; calls add up and
        /// never clear it.
        /// </summary>
        private SQLDataService Store(int medias = 8, int regions = 5)
        {
            var data = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "data.json")));
            var store = new SQLDataService(this, new TalvitiaHelper());
            store.InsertaAll(data["Medias"].ToObject<List<Media>>().Take(medias).ToList());
            store.InsertRegions(data["Regions"].ToObject<List<Region>>().Take(regions).ToList());
            return store;
        }

        /// <summary>
        /// Reach is appended only where a region search set it.
        /// </summary>
        private static string Names(List<Media> medias) => string.Join(", ", medias.Select(m => m.MediaName + (m.RegionReachProcent == null ? "" : " " + m.RegionReachProcent)));

        [Fact]
        public void DataCountsAsSavedWithAnOutletAndARegionRow()
        {
            // Regions without any outlet do not count as saved data.
            var service = new MediaService(this, this, this, Store(0, 5));
            Assert.False(service.IsDataSaved());
            // Leaves only the region row with Id 1, so one row in each table is enough once an
            // outlet is added.
            _connection.Execute("DELETE FROM RegionSQL WHERE Id > 1");
            Store(1, 0);
            Assert.True(service.IsDataSaved());
            _connection.Execute("DELETE FROM RegionSQL");
            // With no region row left, the outlets alone no longer count.
            Assert.False(service.IsDataSaved());
        }

        [Fact]
        public async Task UpdateIsNeededWhenTheServerDateIsNewerOrCannotBeRead()
        {
            var service = new MediaService(this, this, this, Store());
            var saved = new DateTime(2026, 3, 1, 12, 0, 0);

            // A server date one second newer already needs an update; an equal date does not.
            _serverAnswer = () => saved.AddSeconds(1);
            Assert.True(await service.GetRevisonDateNeedsUpdate(saved));
            _serverAnswer = () => saved;
            Assert.False(await service.GetRevisonDateNeedsUpdate(saved));
            // A date request that fails also counts as needing an update.
            _serverAnswer = () => throw new ArgumentNullException();
            Assert.True(await service.GetRevisonDateNeedsUpdate(saved));
        }

        [Fact]
        public async Task AFailedRequestShowsThePopupAndThrows()
        {
            // The stub server serves data.json on the port the app's URLs use; the using
            // declaration stops it at the end.
            using var server = new StubServer(8642, Path.Combine(AppContext.BaseDirectory, "data.json"));
            server.Start();
            var client = new RestClientService(this, this);

            // An unknown code throws ArgumentNullException after one popup; its texts are the keys
            // themselves because GetText returns the name.
            await Assert.ThrowsAsync<ArgumentNullException>(() => client.GetAsync<TSXML>(new Dictionary<string, object>(), "http://localhost:8642/MediaLight/", "9999"));
            Assert.Equal(new[] { "ErrorTitle|ErrorMessage|Close" }, _popups);

            var found = await client.GetAsync<TSXML>(new Dictionary<string, object>(), "http://localhost:8642/MediaLight/", "1002");
            Assert.Equal("Home page", found.Response.MediaLight.List[2].Key);
            // A good request adds no popup.
            Assert.Single(_popups);
        }

        [Fact]
        public void DetailsWithoutTheirSectionStillShowTheThumbnail()
        {
            _serverAnswer = () => new TSXML { Response = new Response() };
            var looper = new Looper();
            DetailViewModel detail = null;

            looper.Run(() => detail = new DetailViewModel(new MediaService(this, this, this, Store()), "1001", this, this));

            Assert.Empty(looper.Crashes);
            // Built from the text keys around the code: "ThumbnailRequestURL" + "1001" +
            // "ThumbnailRequestURLAddon".
            Assert.Equal("ThumbnailRequestURL1001ThumbnailRequestURLAddon", detail.ImageSource);
        }

        [Fact]
        public void NameSearchIgnoresCaseAndAccentsAndACategoryMatchesItsPattern()
        {
            var store = Store();
            store.InsertaAll(new List<Media> { Aargauer });

            // Case and accents are ignored in names.
            Assert.Equal("L'Écho de Neuchâtel", Names(store.GetAllFromSearchStringWithCategory("ECHO DE NEUCH", "")));
            Assert.Equal("Radio Zürichsee, Zürcher Abendblatt", Names(store.GetAllFromSearchStringWithCategory("zur", "")));
            // Each _ in the category stands for any one character, so "121_" and "3___" each match
            // a range of codes.
            Assert.Equal("L'Écho de Neuchâtel, Zürcher Abendblatt", Names(store.GetAllFromSearchStringWithCategory("", "121_")));
            // Name and category must both match.
            Assert.Equal("Zürcher Abendblatt", Names(store.GetAllFromSearchStringWithCategory("ZÜR", "121_")));
            Assert.Equal("Télé Lausanne Léman", Names(store.GetAllFromSearchStringWithCategory("", "3___")));
            Assert.Empty(store.GetAllFromSearchStringWithCategory("", "2131"));
            // A category matches when any entry of an outlet's CategoryList does, here Aargauer's
            // second one.
            Assert.Equal("Aargauer Bote, Radio Zürichsee", Names(store.GetAllFromSearchStringWithCategory("", "2121")));
        }

        [Fact]
        public void CityAndRegionSearchesFindTheirOutletsWithTheRegionsReach()
        {
            var store = Store();
            store.InsertaAll(new List<Media> { Aargauer });

            Assert.Equal("Tribune de Genève", Names(store.GetAllMediaFromCity("GENEVE")));
            Assert.Equal("Radio Zürichsee, Zürcher Abendblatt", Names(store.GetAllMediaFromCity("zürich")));
            // Region 4 leaves out Aargauer, whose region code 14 only contains the 4.
            Assert.Equal("Berner Tagespost 33.0, Fréquence Fribourg 5.0, Zürcher Abendblatt 3.75", Names(store.GetAllMediaFromRegionId("4")));
            Assert.Equal(new[] { "Name", "Population", "Hauptort" }, store.GetRegionWithId(4).List.Select(i => i.Key));
            // An id with no stored region gives an empty list rather than null.
            Assert.Empty(store.GetRegionWithId(9).List);
        }

        string IMvxTextProvider.GetText(string namespaceKey, string typeKey, string name) => name;
        void IPlatformHelper.ShowProgressView(string text) { }
        void IPlatformHelper.HideProgressView() { }
        DateTime IPlatformHelper.GetUpdateDate() => DateTime.MinValue;
        void IPlatformHelper.SaveUpdateDate(DateTime date) { }
        void IErrorHandler.ShowPopUpViewWithMessageAndTitle(string title, string message, string button) => _popups.Add(title + "|" + message + "|" + button);
        SQLiteConnection ISqliteConnectionService.GetAsyncConnection() => _connection;
        Task<T> IRestClientService.GetAsync<T>(IDictionary<string, object> parameters, string baseUrl, string urlAddon) => Task.FromResult((T)_serverAnswer());
    }
}
