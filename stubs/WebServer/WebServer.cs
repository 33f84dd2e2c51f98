// Stands in for the two servers the program names: downloads.example (StartComp/version.txt) and the Bing SOAP service (http://api.bing.net:80/soap.asmx).
//
// Usage: mono WebServer.exe PORT VERSIONFILE
//
// Listens on http://*:PORT/. The program reaches it through http_proxy=http://127.0.0.1:PORT, so
// each request arrives with its original host and absolute path; only the path is matched:
//   GET  /StartComp/version.txt  the text of VERSIONFILE, read anew for each request (404 if missing)
//   POST /soap.asmx              a SOAP 1.1 Bing Search call: the SearchRequest in the body is answered
//                                with a SearchResponse computed from bing-data.xml (next to this program)
//   anything else                404
// One line per request goes to stdout. The server runs until its process is ended.
namespace StartComp.Stubs.WebServer {
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Linq;
    using System.Net;
    using System.Text;
    using System.Threading.Tasks;
    using System.Xml;
    using System.Xml.Serialization;
    using StartComp.BingApi;

    internal static class Program {

        private const string VersionPath = "/StartComp/version.txt";
        private const string SoapPath = "/soap.asmx";
        private const string DataFileName = "bing-data.xml";

        private static readonly object logLock = new object();

        private static int Main(string[] args) {
            int port;
            if (args.Length != 2 || !int.TryParse(args[0], NumberStyles.None, CultureInfo.InvariantCulture, out port) || port < 1 || port > 65535) {
                Console.Error.WriteLine("Usage: WebServer.exe PORT VERSIONFILE");
                return 2;
            }
            string versionFile = Path.GetFullPath(args[1]);
            string dataFile = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, DataFileName);

            SearchData data;
            try {
                data = SearchData.Load(dataFile);
            }
            catch (Exception ex) {
                Console.Error.WriteLine("WebServer: cannot read " + dataFile + ": " + ex.Message);
                return 1;
            }

            var listener = new HttpListener();
            listener.Prefixes.Add("http://*:" + port.ToString(CultureInfo.InvariantCulture) + "/");
            try {
                listener.Start();
            }
            catch (Exception ex) {
                Console.Error.WriteLine("WebServer: cannot listen on port " + port + ": " + ex.Message);
                return 1;
            }
            Log("listening on port " + port + "; version file " + versionFile + "; " + data.Describe());

            var soap = new SoapHandler(data);
            while (true) {
                HttpListenerContext context;
                try {
                    context = listener.GetContext();
                }
                catch (Exception ex) {
                    Log("listener stopped: " + ex.Message);
                    return 1;
                }
                Task.Run(() => Handle(context, versionFile, soap));
            }
        }

        private static void Handle(HttpListenerContext context, string versionFile, SoapHandler soap) {
            HttpListenerRequest request = context.Request;
            HttpListenerResponse response = context.Response;
            string path = request.Url.AbsolutePath;
            string note;
            try {
                if (string.Equals(path, VersionPath, StringComparison.OrdinalIgnoreCase)) {
                    note = ServeVersion(request, response, versionFile);
                }
                else if (string.Equals(path, SoapPath, StringComparison.OrdinalIgnoreCase)) {
                    note = soap.Serve(request, response);
                }
                else {
                    note = Send(response, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not found\n"), "not found");
                }
            }
            catch (Exception ex) {
                note = "error: " + ex.GetType().Name + ": " + ex.Message;
                try {
                    Send(response, 500, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Internal error\n"), null);
                }
                catch (Exception) {
                }
            }
            Log(request.HttpMethod + " " + request.RawUrl + " -> " + response.StatusCode + (note == null ? "" : " (" + note + ")"));
        }

        private static string ServeVersion(HttpListenerRequest request, HttpListenerResponse response, string versionFile) {
            if (request.HttpMethod != "GET" && request.HttpMethod != "HEAD") {
                return Send(response, 405, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Method not allowed\n"), "method not allowed");
            }
            byte[] content;
            try {
                content = File.ReadAllBytes(versionFile);
            }
            catch (Exception ex) {
                if (ex is FileNotFoundException || ex is DirectoryNotFoundException) {
                    return Send(response, 404, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Not found\n"), "no version file " + versionFile);
                }
                throw;
            }
            string shown = Encoding.UTF8.GetString(content).Trim();
            return Send(response, 200, "text/plain; charset=utf-8", request.HttpMethod == "HEAD" ? null : content, "version \"" + shown + "\"");
        }

        internal static string Send(HttpListenerResponse response, int status, string contentType, byte[] body, string note) {
            response.StatusCode = status;
            response.ContentType = contentType;
            if (body != null) {
                response.ContentLength64 = body.Length;
                response.OutputStream.Write(body, 0, body.Length);
            }
            response.OutputStream.Close();
            return note;
        }

        internal static void Log(string line) {
            lock (logLock) {
                Console.WriteLine(DateTime.Now.ToString("HH:mm:ss", CultureInfo.InvariantCulture) + " " + line);
                Console.Out.Flush();
            }
        }
    }

    /// <summary>Answers POST /soap.asmx: reads the SearchRequest from a SOAP envelope and writes a SearchResponse.</summary>
    internal sealed class SoapHandler {

        private const string Soap11Ns = "http://schemas.xmlsoap.org/soap/envelope/";
        private const string Soap12Ns = "http://www.w3.org/2003/05/soap-envelope";
        internal const string BingNs = "http://schemas.microsoft.com/LiveSearch/2008/03/Search";

        private readonly SearchData data;
        private readonly Dictionary<string, XmlSerializer> requestSerializers = new Dictionary<string, XmlSerializer>();
        private readonly XmlSerializer responseSerializer =
            new XmlSerializer(typeof(SearchResponse), new XmlRootAttribute("SearchResponse") { Namespace = BingNs });

        public SoapHandler(SearchData data) {
            this.data = data;
        }

        public string Serve(HttpListenerRequest request, HttpListenerResponse response) {
            if (request.HttpMethod != "POST") {
                return Program.Send(response, 405, "text/plain; charset=utf-8", Encoding.UTF8.GetBytes("Method not allowed\n"), "method not allowed");
            }

            SearchRequest searchRequest;
            try {
                searchRequest = ReadRequest(request.InputStream);
            }
            catch (Exception ex) {
                string message = ex.InnerException != null ? ex.Message + " " + ex.InnerException.Message : ex.Message;
                return Program.Send(response, 500, "text/xml; charset=utf-8", Fault("soap:Client", message), "fault: " + message);
            }

            string summary;
            SearchResponse searchResponse = data.Search(searchRequest, out summary);
            return Program.Send(response, 200, "text/xml; charset=utf-8", Envelope(searchResponse), summary);
        }

        private SearchRequest ReadRequest(Stream input) {
            var document = new XmlDocument();
            var settings = new XmlReaderSettings { DtdProcessing = DtdProcessing.Prohibit, XmlResolver = null };
            using (XmlReader reader = XmlReader.Create(input, settings)) {
                document.Load(reader);
            }
            XmlElement envelope = document.DocumentElement;
            if (envelope == null || envelope.LocalName != "Envelope" || (envelope.NamespaceURI != Soap11Ns && envelope.NamespaceURI != Soap12Ns)) {
                throw new InvalidOperationException("The request is not a SOAP envelope.");
            }
            XmlElement body = envelope.ChildNodes.OfType<XmlElement>().FirstOrDefault(e => e.LocalName == "Body" && e.NamespaceURI == envelope.NamespaceURI);
            XmlElement call = body == null ? null : body.ChildNodes.OfType<XmlElement>().FirstOrDefault();
            if (call == null) {
                throw new InvalidOperationException("The SOAP body holds no request.");
            }
            if (call.NamespaceURI != BingNs) {
                throw new InvalidOperationException("Unknown request element {" + call.NamespaceURI + "}" + call.LocalName + ".");
            }
            XmlSerializer serializer;
            lock (requestSerializers) {
                if (!requestSerializers.TryGetValue(call.LocalName, out serializer)) {
                    serializer = new XmlSerializer(typeof(SearchRequest), new XmlRootAttribute(call.LocalName) { Namespace = BingNs });
                    requestSerializers.Add(call.LocalName, serializer);
                }
            }
            using (var reader = new XmlNodeReader(call)) {
                return (SearchRequest)serializer.Deserialize(reader);
            }
        }

        private byte[] Envelope(SearchResponse searchResponse) {
            return Write(writer => {
                var names = new XmlSerializerNamespaces();
                names.Add(string.Empty, BingNs);
                responseSerializer.Serialize(writer, searchResponse, names);
            });
        }

        private static byte[] Fault(string code, string message) {
            return Write(writer => {
                writer.WriteStartElement("soap", "Fault", Soap11Ns);
                writer.WriteElementString("faultcode", code);
                writer.WriteElementString("faultstring", message);
                writer.WriteEndElement();
            });
        }

        private static byte[] Write(Action<XmlWriter> writeBody) {
            var stream = new MemoryStream();
            var settings = new XmlWriterSettings { Encoding = new UTF8Encoding(false), Indent = true };
            using (XmlWriter writer = XmlWriter.Create(stream, settings)) {
                writer.WriteStartDocument();
                writer.WriteStartElement("soap", "Envelope", Soap11Ns);
                writer.WriteAttributeString("xmlns", "xsi", null, "http://www.w3.org/2001/XMLSchema-instance");
                writer.WriteAttributeString("xmlns", "xsd", null, "http://www.w3.org/2001/XMLSchema");
                writer.WriteStartElement("soap", "Body", Soap11Ns);
                writeBody(writer);
                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndDocument();
            }
            return stream.ToArray();
        }
    }

    /// <summary>The entries of bing-data.xml, and the search over them.</summary>
    internal sealed class SearchData {

        private const uint DefaultCount = 10;

        private readonly List<Entry> news = new List<Entry>();
        private readonly List<Entry> video = new List<Entry>();
        private readonly List<Entry> phonebook = new List<Entry>();
        private readonly List<Entry> image = new List<Entry>();

        private sealed class Entry {
            public readonly Dictionary<string, string> Fields = new Dictionary<string, string>(StringComparer.Ordinal);
            public string Text = string.Empty;

            public string this[string name] {
                get {
                    string value;
                    return Fields.TryGetValue(name, out value) ? value : null;
                }
            }
        }

        public static SearchData Load(string file) {
            var data = new SearchData();
            var document = new XmlDocument();
            document.Load(file);
            foreach (XmlElement element in document.DocumentElement.ChildNodes.OfType<XmlElement>()) {
                var entry = new Entry();
                var text = new StringBuilder();
                foreach (XmlAttribute attribute in element.Attributes) {
                    entry.Fields[attribute.Name] = attribute.Value;
                    // What a search looks at: the entry's words, not its addresses.
                    if (!attribute.Name.EndsWith("Url", StringComparison.Ordinal)) {
                        text.Append(attribute.Value).Append(' ');
                    }
                }
                entry.Text = text.ToString();
                switch (element.LocalName) {
                    case "News": data.news.Add(entry); break;
                    case "Video": data.video.Add(entry); break;
                    case "Phonebook": data.phonebook.Add(entry); break;
                    case "Image": data.image.Add(entry); break;
                    default: throw new InvalidDataException("Unknown entry <" + element.LocalName + ">.");
                }
            }
            return data;
        }

        public string Describe() {
            return "data: " + news.Count + " news, " + video.Count + " video, " + phonebook.Count + " phonebook, " + image.Count + " image entries";
        }

        /// <summary>
        /// Results come only from the entries of bing-data.xml, in file order, and Total is the
        /// exact number of matches; Bing searches its own index and ranks what it finds.
        /// </summary>
        public SearchResponse Search(SearchRequest request, out string summary) {
            string query = request.Query ?? string.Empty;
            string[] words = query.Split((char[])null, StringSplitOptions.RemoveEmptyEntries);
            var sources = new HashSet<SourceType>(request.Sources ?? new SourceType[0]);
            var response = new SearchResponse { Query = new Query { SearchTerms = query } };
            var parts = new List<string>();

            if (sources.Contains(SourceType.News)) {
                NewsRequest r = request.News;
                uint total;
                List<Entry> found = Find(news, words, r == null ? DefaultCount : r.Count, r != null && r.OffsetSpecified ? r.Offset : 0, out total);
                response.News = new NewsResponse {
                    Total = total,
                    Results = found.Select(e => new NewsResult { Title = e["Title"], Url = e["Url"], Snippet = e["Snippet"], Source = e["Source"] }).ToArray()
                };
                parts.Add("News " + found.Count + "/" + total);
            }
            if (sources.Contains(SourceType.Video)) {
                VideoRequest r = request.Video;
                uint total;
                List<Entry> found = Find(video, words, r != null && r.CountSpecified ? r.Count : DefaultCount, r != null && r.OffsetSpecified ? r.Offset : 0, out total);
                response.Video = new VideoResponse {
                    Total = total,
                    Results = found.Select(e => new VideoResult { Title = e["Title"], PlayUrl = e["PlayUrl"], SourceTitle = e["SourceTitle"] }).ToArray()
                };
                parts.Add("Video " + found.Count + "/" + total);
            }
            if (sources.Contains(SourceType.Phonebook)) {
                PhonebookRequest r = request.Phonebook;
                uint total;
                List<Entry> found = Find(phonebook, words, r != null && r.CountSpecified ? r.Count : DefaultCount, r != null && r.OffsetSpecified ? r.Offset : 0, out total);
                response.Phonebook = new PhonebookResponse {
                    Total = total,
                    Results = found.Select(e => new PhonebookResult { Title = e["Title"], Url = e["Url"], PhoneNumber = e["PhoneNumber"], Address = e["Address"] }).ToArray()
                };
                parts.Add("Phonebook " + found.Count + "/" + total);
            }
            if (sources.Contains(SourceType.Image)) {
                ImageRequest r = request.Image;
                uint total;
                List<Entry> found = Find(image, words, r != null && r.CountSpecified ? r.Count : DefaultCount, r != null && r.OffsetSpecified ? r.Offset : 0, out total);
                response.Image = new ImageResponse {
                    Total = total,
                    Results = found.Select(e => new ImageResult {
                        Title = e["Title"],
                        MediaUrl = e["MediaUrl"],
                        Url = e["Url"],
                        Thumbnail = e["ThumbnailUrl"] == null ? null : new Thumbnail { Url = e["ThumbnailUrl"] }
                    }).ToArray()
                };
                parts.Add("Image " + found.Count + "/" + total);
            }

            // The market is only written to the log line and does not change the results, whereas
            // Bing uses it to choose results for that market.
            summary = "Search \"" + query + "\"" + (request.Market == null ? "" : " " + request.Market) + ": " + (parts.Count == 0 ? "no sources" : string.Join(", ", parts));
            return response;
        }

        // Entries whose text holds every word of the query, ignoring case, each at the start of one of
        // the text's words ("win" finds "Windows", "7" finds "Windows 7" but not the postcode "97205");
        // an empty query finds nothing.
        private static List<Entry> Find(List<Entry> entries, string[] words, uint count, uint offset, out uint total) {
            List<Entry> matches = words.Length == 0
                ? new List<Entry>()
                : entries.Where(e => words.All(w => HoldsWord(e.Text, w))).ToList();
            total = (uint)matches.Count;
            return matches.Skip((int)Math.Min(offset, int.MaxValue)).Take((int)Math.Min(count, int.MaxValue)).ToList();
        }

        private static bool HoldsWord(string text, string word) {
            for (int at = text.IndexOf(word, StringComparison.OrdinalIgnoreCase); at >= 0; at = text.IndexOf(word, at + 1, StringComparison.OrdinalIgnoreCase)) {
                if (at == 0 || !char.IsLetterOrDigit(text[at - 1])) {
                    return true;
                }
            }
            return false;
        }
    }
}

namespace StartComp.Properties {
    // The one setting the generated client's constructor reads (the program's own Settings class is in src/Properties).
    internal sealed class Settings {
        private static readonly Settings defaultInstance = new Settings();

        public static Settings Default {
            get {
                return defaultInstance;
            }
        }

        public string StartComp_BingApi_BingService {
            get {
                // The address is fixed and cannot be changed; a settings class generated for a web
                // reference reads it from the application's configuration, with this address as
                // its default.
                return "http://api.bing.net:80/soap.asmx";
            }
        }
    }
}
