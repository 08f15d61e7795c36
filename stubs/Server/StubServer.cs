// Stand-in for the outlets REST server, which cannot be had here: it answers the app's requests from its data file.
using System.Net;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace AlmeRen.Server
{
    public class StubServer : IDisposable
    {
        private static readonly UTF8Encoding Utf8 = new UTF8Encoding(false);

        private readonly int _port;
        private readonly string _dataFile;
        private HttpListener _listener;

        private string _revisionBody;
        private string _mediaSearchBody;
        private string _regionListBody;
        private Dictionary<string, string> _detailBodies;

        public StubServer(int port, string dataFile)
        {
            _port = port;
            _dataFile = dataFile;
        }

        public void Start()
        {
            LoadData();

            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://localhost:{_port}/");
            _listener.Start();

            new Thread(Loop) { IsBackground = true, Name = "StubServer" }.Start();
        }

        public void Dispose() => _listener?.Close();

        private void LoadData()
        {
            var text = File.ReadAllText(_dataFile, Encoding.UTF8);
            var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            var data = JsonConvert.DeserializeObject<JObject>(text, settings);

            var revision = DateTime.Parse((string)data["RevisionDate"], System.Globalization.CultureInfo.InvariantCulture);
            _revisionBody = JsonConvert.SerializeObject(revision);

            _mediaSearchBody = new JObject(
                new JProperty("Response", new JObject(
                    new JProperty("MediaSearch", new JObject(
                        new JProperty("MediaList", data["Medias"])))))).ToString(Formatting.None);

            _regionListBody = new JObject(
                new JProperty("Response", new JObject(
                    new JProperty("RegionList", data["Regions"])))).ToString(Formatting.None);

            _detailBodies = new Dictionary<string, string>();
            foreach (var entry in ((JObject)data["Details"]).Properties())
            {
                var detail = (JObject)entry.Value;
                var mediaLight = new JObject(
                    new JProperty("List", detail["List"]),
                    new JProperty("TSInfo", detail["TSInfo"]));
                _detailBodies[entry.Name] = new JObject(
                    new JProperty("Response", new JObject(
                        new JProperty("MediaLight", mediaLight)))).ToString(Formatting.None);
            }
        }

        /// <summary>Answers each request on the thread pool until the listener is closed.</summary>
        private void Loop()
        {
            try
            {
                while (true)
                {
                    var context = _listener.GetContext();
                    ThreadPool.QueueUserWorkItem(_ => Handle(context));
                }
            }
            catch (Exception)
            {
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath;
            try
            {
                if (path == "/RevisionDate")
                    SendJson(context, _revisionBody);
                else if (path == "/MediaSearch")
                    SendJson(context, _mediaSearchBody);
                else if (path == "/RegionList")
                    SendJson(context, _regionListBody);
                else if (path.StartsWith("/MediaLight/") && _detailBodies.TryGetValue(path.Substring("/MediaLight/".Length), out var body))
                    SendJson(context, body);
                else
                    Send(context, 404, "text/plain; charset=utf-8", "Not found: " + path);
            }
            catch (HttpListenerException)
            {
                // The app went away before the answer was written.
            }
        }

        private static void SendJson(HttpListenerContext context, string body) =>
            Send(context, 200, "application/json; charset=utf-8", body);

        private static void Send(HttpListenerContext context, int status, string contentType, string body)
        {
            var bytes = Utf8.GetBytes(body);
            var response = context.Response;
            response.StatusCode = status;
            response.ContentType = contentType;
            response.ContentEncoding = Utf8;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }
    }
}
