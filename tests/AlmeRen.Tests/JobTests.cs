using Xunit;

namespace AlmeRen.Tests
{
    /// <summary>The app's jobs, each run from its start on the device stand-in.</summary>
    public class JobTests : AppTest
    {
        [Fact]
        public void StartWithoutServerShowsDownloadScreenWithErrorAndRefresh()
        {
            // No server is started, so the first download fails with nothing cached yet.
            var screen = Launch();

            // The error dialog is listed straight under the screen name, so it is the first thing
            // shown over the download screen.
            Assert.StartsWith("== DownloadView\ndialog \"Fehler\" \"Die Daten konnten nicht vom Server geladen werden.\" [Schliessen]\n", screen);
            Assert.Contains("#DownloadViewRefreshButton Button \"Aktualisieren\"", screen);
            // Continue is offered only when data is cached, and nothing is cached here.
            Assert.DoesNotContain("DownloadViewContinueButton", screen);
        }

        [Fact]
        public void FrenchLocaleGivesFrenchTexts()
        {
            // The error text already follows the launch locale before any data is loaded.
            Assert.Contains("dialog \"Erreur\" \"Les données n'ont pas pu être chargées depuis le serveur.\" [Fermer]", Launch("fr-CH"));
            StartServer();

            // "dialog" closes the error first; the refreshed download then opens the main screen
            // with French texts.
            var screen = Do("dialog", "click DownloadViewRefreshButton");

            Assert.Contains("#compOneBtn Button \"Choisir le titre 1\"", screen);
            Assert.Contains("#searchBtn Button \"Chercher un titre\"", screen);
        }

        [Fact]
        public void DownloadStoresOutletsAndRegionsThenOpensMain()
        {
            StartServer();

            var screen = Launch();

            // With the server up, the download shows no dialog and opens the main screen directly.
            Assert.StartsWith("== MainView\n#talvitiaLogo ImageView image 600x240\n", screen);
            Assert.Contains("#rempLogo ImageView image 450x150", screen);
            Assert.Contains("#copyrightTxt TextView \"© Northwind Research", screen);
            // All 8 outlets and 15 regions of the server's data end up stored.
            Assert.Equal(8, Count("MediaSQL"));
            Assert.Equal(15, Count("RegionSQL"));
        }

        [Fact]
        public void CachedDataIsDownloadedAgainOnlyWhenTheServerIsNewer()
        {
            StartServer();
            Launch();
            using (var database = Database())
                database.Execute("DELETE FROM MediaSQL WHERE Identifer = '1001'");

            // The server date equals the saved one, so nothing is downloaded and the deleted row
            // stays missing.
            Assert.StartsWith("== MainView", Launch());
            Assert.Equal(7, Count("MediaSQL"));

            // A server date far ahead forces a new download that restores the row.
            StartServer("2099-01-01T00:00:00");
            Assert.StartsWith("== MainView", Launch());
            Assert.Equal(8, Count("MediaSQL"));

            // A date saved under another calendar is still read as the same date.
            Launch("th-TH");
            using (var database = Database())
                database.Execute("DELETE FROM MediaSQL WHERE Identifer = '1001'");
            // The count is back at 8, so this launch downloaded again after the th-TH launch saved
            // its date.
            Assert.StartsWith("== MainView", Launch());
            Assert.Equal(8, Count("MediaSQL"));
        }

        [Fact]
        public void FailedDownloadWithCacheOffersContinueAndRefreshRunsTheCheckAgain()
        {
            StartServer("2099-01-01T00:00:00");
            Launch();
            // Stopping the server after data was stored leaves a cache to fall back on.
            Server.Dispose();

            var screen = Launch();
            Assert.Contains("dialog \"Fehler\"", screen);
            // With a cache, the continue button appears beside refresh.
            Assert.Contains("#DownloadViewContinueButton Button \"Weiter\"", screen);
            Assert.StartsWith("== MainView", Do("dialog", "click DownloadViewContinueButton"));

            // This launch fails again; the server comes up only before refresh, so refresh has to
            // run the check again.
            Launch();
            StartServer();
            Assert.StartsWith("== MainView", Do("dialog", "click DownloadViewRefreshButton"));
        }

        [Fact]
        public void FetchScreenDownloadsOutletsOnlyAndShowsItsButtonsOnlyAfterAFailure()
        {
            Assert.Contains("dialog \"Fehler\"", Launch(activity: "FetchView"));
            // After the dialog closes, only refresh shows, since nothing is cached.
            Assert.Equal("== FetchView\n#DownloadViewRefreshButton Button \"Aktualisieren\"\n", Do("dialog"));

            StartServer();
            Do("click DownloadViewRefreshButton");
            Assert.Equal(8, Count("MediaSQL"));
            // This screen fills outlets only; the region table stays empty.
            Assert.Equal(0, Count("RegionSQL"));
            // A fetch that succeeds shows no buttons at all.
            Assert.Equal("== FetchView\n", Launch(activity: "FetchView"));

            // A full launch stores regions too, so there is a cache to continue with once the
            // server stops.
            Launch();
            Server.Dispose();
            Launch(activity: "FetchView");
            // Two dialogs are closed here before both buttons show.
            Assert.Equal("== FetchView\n#DownloadViewRefreshButton Button \"Aktualisieren\"\n#DownloadViewContinueButton Button \"Weiter\"\n", Do("dialog", "dialog"));
            Assert.StartsWith("== MainView", Do("click DownloadViewContinueButton"));
        }

        [Fact]
        public void SearchFiltersByNameAndCategoryAndOpensTheOutlet()
        {
            StartServer();
            Launch();

            var screen = Do("click searchBtn");
            Assert.Contains("  [7] Fréquence Fribourg\n", screen);
            // Lower-case "zur" without the umlaut still finds both Zürich names.
            Assert.EndsWith("#mediaList MvxListView\n  [0] Radio Zürichsee\n  [1] Zürcher Abendblatt\n", Do("text searchEditText zur"));
            // The category narrows the name results further.
            Assert.EndsWith("#mediaList MvxListView\n  [0] Zürcher Abendblatt\n", Do("select categorySpinner 1"));

            screen = Do("item mediaList 0");
            Assert.StartsWith("== TabbMainView", screen);
            // The thumbnail URL carries the outlet's code and the launch language.
            Assert.Contains("url http://localhost:8642/Thumbnail/1001.png?Lang=de", screen);
        }

        [Fact]
        public void PickingTwoOutletsFillsTheSlotsAndCompareShowsBothCharts()
        {
            StartServer();
            Launch();
            // With no outlet picked, compare stays on the main screen.
            Assert.StartsWith("== MainView", Do("click compareBtn"));

            var screen = Do("click compOneBtn", "text searchEditText neuch", "item mediaList 0");
            Assert.Contains("#compOneBtn Button \"L'Écho de Neuchâtel\"", screen);
            // One filled slot is still not enough to open the compare screen.
            Assert.StartsWith("== MainView", Do("click compareBtn"));

            screen = Do("click compTwoBtn", "text searchEditText bern", "item mediaList 0");
            // Filling the second slot keeps the first.
            Assert.Contains("#compOneBtn Button \"L'Écho de Neuchâtel\"", screen);
            Assert.Contains("#compTwoBtn Button \"Berner Tagespost\"", screen);

            screen = Do("click compareBtn");
            Assert.StartsWith("== CompareView", screen);
            // The compare chart takes both codes in slot order, and the single-outlet charts use
            // the second slot's outlet. The trailing number varies, so any digits are accepted.
            Assert.Matches(@"#chartImage1 MvxImageView url http://localhost:8642/Chart/Compare\?MediaCode1=1003&MediaCode2=1005&Width=1080&Height=1868&Lang=de&\d+\n", screen);
            Assert.Matches(@"#chartImage3 MvxImageView url http://localhost:8642/Chart/Circulation\?MediaCode=1005&Width=1080&Height=1868&Lang=de&\d+\n", screen);
            Assert.Matches(@"#chartImage5 MvxImageView url http://localhost:8642/Chart/Reach\?MediaCode=1005&", screen);
        }

        [Fact]
        public void OutletScreenShowsDetailsOpensTheHomePageAndShowsCharts()
        {
            StartServer();
            Launch();

            var screen = Do("click searchBtn", "item mediaList 0");
            Assert.Contains("    TextView \"Information\"\n    TextView \"Auflage\"\n", screen);
            Assert.Contains("#tsInfoTxt TextView \"Beglaubigte Auflage 2025", screen);
            Assert.Contains("#if_keyTxt TextView \"Home page\"\n      #if_valueTxt TextView \"www.abendblatt.tv.example\"\n", screen);

            Assert.StartsWith("== TabbMainView", Do("item listLayout 0"));
            Assert.Equal("== WebBrowserActivity\nWebView page http://www.abendblatt.tv.example\n", Do("item listLayout 2"));

            screen = Do("back", "tab 1");
            Assert.Matches(@"#chartImage2 MvxImageView url http://localhost:8642/Chart/Circulation\?MediaCode=1001&Width=1080&Height=1680&Lang=de&\d+\n", screen);
            Assert.Matches(@"#chartImage4 MvxImageView url http://localhost:8642/Chart/Readership\?MediaCode=1001&", screen);
            // This outlet gets an empty reach chart URL.
            Assert.Contains("#chartImage5 MvxImageView url \n", screen);
        }

        [Fact]
        public void FailedDetailDownloadShowsTheErrorAndStillTheThumbnail()
        {
            StartServer();
            Launch();

            // Opening outlet 1008 runs into a failed detail download.
            var screen = Do("click searchBtn", "text searchEditText fribourg", "item mediaList 0");

            Assert.Contains("dialog \"Fehler\"", screen);
            Assert.Contains("#thumbnailImage MvxImageView url http://localhost:8642/Thumbnail/1008.png?Lang=de", screen);
            // After the failure the detail list stays empty.
            Assert.Contains("#listLayout LinearLayout\n", screen);
        }

        [Fact]
        public void PickLocationListsARegionsOutletsACitysOutletsAndAll()
        {
            StartServer();
            Launch();
            Do("click locationBtn");

            // The first region link lists that region's outlets by name, each with its reach in
            // the region.
            var screen = Do("link 0");
            Assert.Contains("TextView \"Region Talvitia 1\"\n    TextView \"Name :  \"", screen);
            Assert.Contains("TextView \"Nordtal\"", screen);
            Assert.Contains("TextView \"Reichweite %       \"", screen);
            Assert.EndsWith("#locationList MvxListView\n  [0] Berner Tagespost | 2.5\n  [1] Radio Zürichsee | 12.5\n  [2] St. Galler Bergbote | 1.5\n  [3] Zürcher Abendblatt | 41.0\n", screen);

            // An upper-case city name without the umlaut finds the city's outlets; city results
            // carry no reach value.
            Assert.EndsWith("#locationList MvxListView\n  [0] Radio Zürichsee | \n  [1] Zürcher Abendblatt | \n", Do("text searchEditText ZURICH"));

            screen = Do("click clearTestBtn");
            // Clearing empties the search field and the region panel and lists every outlet
            // without reach.
            Assert.Contains("#searchEditText EditText \"\" hint \"Ort suchen\"\n#regioLinear LinearLayout\n  #keyLinear LinearLayout\n  #valueLinear LinearLayout\n", screen);
            Assert.Contains("  [0] Berner Tagespost | \n  [1] Fréquence Fribourg | \n", screen);

            // Item 5 of the full list opens outlet 1002.
            Assert.Contains("Thumbnail/1002.png", Do("item locationList 5"));
        }
    }
}
