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
        private Thread _loop;
        private volatile bool _running;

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
            if (_running)
                return;

            LoadData();

            _listener = new HttpListener();
            _listener.Prefixes.Add($"http://localhost:{_port}/");
            _listener.Prefixes.Add($"http://127.0.0.1:{_port}/");
            _listener.Start();
            _running = true;

            _loop = new Thread(Loop) { IsBackground = true, Name = "StubServer" };
            _loop.Start();
        }

        public void Dispose()
        {
            _running = false;
            var listener = _listener;
            _listener = null;
            if (listener != null)
            {
                try { listener.Stop(); } catch { }
                try { listener.Close(); } catch { }
            }
            _loop?.Join(2000);
            _loop = null;
        }

        private void LoadData()
        {
            var text = File.ReadAllText(_dataFile, Encoding.UTF8);
            var settings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
            var data = JsonConvert.DeserializeObject<JObject>(text, settings);

            var revision = DateTime.Parse((string)data["RevisionDate"], System.Globalization.CultureInfo.InvariantCulture);
            _revisionBody = JsonConvert.SerializeObject(revision);

            var medias = (JArray)data["Medias"] ?? new JArray();
            _mediaSearchBody = new JObject(
                new JProperty("Response", new JObject(
                    new JProperty("MediaSearch", new JObject(
                        new JProperty("MediaList", medias)))))).ToString(Formatting.None);

            var regions = (JArray)data["Regions"] ?? new JArray();
            _regionListBody = new JObject(
                new JProperty("Response", new JObject(
                    new JProperty("RegionList", regions)))).ToString(Formatting.None);

            _detailBodies = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            if (data["Details"] is JObject details)
            {
                foreach (var entry in details.Properties())
                {
                    var detail = (JObject)entry.Value;
                    var mediaLight = new JObject(
                        new JProperty("List", detail["List"] ?? new JArray()),
                        new JProperty("TSInfo", detail["TSInfo"] ?? ""));
                    _detailBodies[entry.Name] = new JObject(
                        new JProperty("Response", new JObject(
                            new JProperty("MediaLight", mediaLight)))).ToString(Formatting.None);
                }
            }
        }

        private void Loop()
        {
            while (_running)
            {
                HttpListenerContext context;
                try
                {
                    var listener = _listener;
                    if (listener == null)
                        break;
                    context = listener.GetContext();
                }
                catch (Exception)
                {
                    if (!_running)
                        break;
                    continue;
                }

                ThreadPool.QueueUserWorkItem(_ => Handle(context));
            }
        }

        private void Handle(HttpListenerContext context)
        {
            var path = context.Request.Url.AbsolutePath.TrimEnd('/');
            try
            {
                if (path.Equals("/RevisionDate", StringComparison.OrdinalIgnoreCase))
                    SendJson(context, _revisionBody);
                else if (path.Equals("/MediaSearch", StringComparison.OrdinalIgnoreCase))
                    SendJson(context, _mediaSearchBody);
                else if (path.Equals("/RegionList", StringComparison.OrdinalIgnoreCase))
                    SendJson(context, _regionListBody);
                else if (path.StartsWith("/MediaLight/", StringComparison.OrdinalIgnoreCase)
                    && _detailBodies.TryGetValue(path.Substring("/MediaLight/".Length), out var body))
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
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.OutputStream.Close();
            response.Close();
        }
    }
}
