/*
 * Starts the whole service once per test collection, on two free loopback ports, over a fresh
 * temporary copy of the sample folder found by walking up from the test binaries. A generated
 * tachograph card file is added to that copy. The fixture also offers the clients the tests use:
 * Call opens a throwaway SOAP channel per call, Http sends a raw request to the JSON host and
 * returns status and body even for error codes, and Get wraps Http to require a 200 status and
 * parse the body with the data-contract JSON serializer. Dispose closes the hosts and deletes the
 * copy.
 */
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Runtime.Serialization.Json;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.Text;
using AutoGRAPHService;
using Xunit;

namespace Backend.Tests
{
    /// <summary>
    /// The service as Program starts it, on loopback ports, over a copy of the sample folder
    /// with a card file of the tests' own.
    /// </summary>
    public class ServiceFixture : IDisposable
    {
        /// <summary>
        /// These IDs, the card ID and the day match the content of the sample schema and of the
        /// generated card file that the tests check.
        /// </summary>
        public const string Schema = "Demo";
        public static readonly Guid Truck1 = new Guid("0e7ee025-41e4-42d3-b4dd-0d1291b042b1"), Truck2 = new Guid("e05dbc0c-a3d3-4348-b93f-784fdd4f2e35"),
            Car1 = new Guid("d7488f76-8db7-40bc-bd01-a57916534d63"), Trucks = new Guid("6f19a568-390a-4f21-bcb5-c2b7d564f1ca"),
            Zones = new Guid("d46f4fdd-dd0b-43ad-b041-aa3b09c74f8a"), Depot = new Guid("b9a8f76e-45b3-4753-8846-71032101da82"),
            Client = new Guid("0098cb7e-b637-4204-8be2-5b057f750ecd");
        public const string Card = "CARD42";
        public static readonly DateTime Day = new DateTime(2026, 12, 1, 0, 0, 0, DateTimeKind.Utc);

        /// <summary>
        /// Root is unique to each fixture instance; Soap and Json are base addresses ending in a
        /// slash so that route paths can be appended directly.
        /// </summary>
        public readonly string Root, Soap, Json;
        private readonly ServiceHostBase[] hosts;

        public ServiceFixture()
        {
            Root = Path.Combine(Path.GetTempPath(), "backend-tests-" + Guid.NewGuid().ToString("N"));
            // The loop climbs from the test output folder until a parent holds
            // AutoGRAPHService/sample. TrimEnd removes a trailing slash, which would otherwise
            // make GetDirectoryName return the same folder.
            var sample = AppDomain.CurrentDomain.BaseDirectory;
            while (!Directory.Exists(Path.Combine(sample, "AutoGRAPHService", "sample"))) sample = Path.GetDirectoryName(sample.TrimEnd('/'));
            Copy(Path.Combine(sample, "AutoGRAPHService", "sample"), Root);
            // The name follows the driver_card_timestamp pattern that DDDFile.ParseFileName
            // splits; CardCallsReadTheCardFiles expects that driver name and time.
            File.WriteAllBytes(Path.Combine(Root, "ddd", "Test Driver_" + Card + "_202612011200.ddd"), DddBuilder.Card());
            // Relative paths resolved while the service runs point into the copy.
            Environment.CurrentDirectory = Root;
            Soap = "http://127.0.0.1:" + FreePort() + "/AutoGRAPH/";
            Json = "http://127.0.0.1:" + FreePort() + "/AutoGRAPH/";
            // Program.Start returns the hosts it opened; they are kept so Dispose can close them.
            // The users file lies inside Root, where the report title "../users.txt" in
            // ReportTests points.
            hosts = Program.Start(new NameValueCollection
            {
                { "soapAddress", Soap }, { "jsonAddress", Json }, { "commonDir", Path.Combine(Root, "schemas") },
                { "dataDir", Path.Combine(Root, "data") }, { "shellFolder", Path.Combine(Root, "shell") }, { "dddDir", Path.Combine(Root, "ddd") },
                { "authEnabled", "false" }, { "usersFile", Path.Combine(Root, "users.txt") },
            });
        }

        /// <summary>
        /// Recursive copy without overwrite; this works because Root is always a new folder.
        /// </summary>
        private static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var f in Directory.GetFiles(from)) File.Copy(f, Path.Combine(to, Path.GetFileName(f)));
            foreach (var d in Directory.GetDirectories(from)) Copy(d, Path.Combine(to, Path.GetFileName(d)));
        }

        private static int FreePort()
        {
            // Binding port 0 makes the system choose a free port, which is read back and released
            // before the service binds it.
            var l = new TcpListener(IPAddress.Loopback, 0);
            l.Start();
            var port = ((IPEndPoint)l.LocalEndpoint).Port;
            l.Stop();
            return port;
        }

        /// <summary>
        /// A SOAP call, with the given HTTP headers.
        /// </summary>
        public T Call<T>(Func<IAutoGRAPHSvc, T> call, params string[] headers)
        {
            // 1 << 24 is 16,777,216 bytes, raising the binding's default 65,536-byte limit so that
            // rendered report files fit in one answer.
            var factory = new ChannelFactory<IAutoGRAPHSvc>(new BasicHttpBinding { MaxReceivedMessageSize = 1 << 24 }, Soap);
            var channel = factory.CreateChannel();
            try
            {
                // The scope makes the outgoing message properties set below apply to the call made
                // on this channel.
                using (new OperationContextScope((IContextChannel)channel))
                {
                    var http = new HttpRequestMessageProperty();
                    // Headers come as a flat list of pairs: an even index holds the name and the
                    // next one holds the value.
                    for (var i = 0; i < headers.Length; i += 2) http.Headers[headers[i]] = headers[i + 1];
                    OperationContext.Current.OutgoingMessageProperties[HttpRequestMessageProperty.Name] = http;
                    return call(channel);
                }
            }
            finally
            {
                ((IClientChannel)channel).Abort();
                factory.Abort();
            }
        }

        /// <summary>
        /// A JSON call: the HTTP status and the answer's text.
        /// </summary>
        public Tuple<HttpStatusCode, string> Http(string method, string path, byte[] body = null, string contentType = "application/json", params string[] headers)
        {
            var request = (HttpWebRequest)WebRequest.Create(Json + path);
            request.Method = method;
            request.Timeout = 60000;
            for (var i = 0; i < headers.Length; i += 2)
                if (headers[i] == "Accept") request.Accept = headers[i + 1]; else request.Headers[headers[i]] = headers[i + 1];
            if (body != null)
            {
                request.ContentType = contentType;
                using (var s = request.GetRequestStream()) s.Write(body, 0, body.Length);
            }
            HttpWebResponse response;
            try { response = (HttpWebResponse)request.GetResponse(); }
            catch (WebException ex) when (ex.Response != null) { response = (HttpWebResponse)ex.Response; }
            using (response)
            using (var reader = new StreamReader(response.GetResponseStream()))
                return Tuple.Create(response.StatusCode, reader.ReadToEnd());
        }

        public T Get<T>(string path, params string[] headers)
        {
            var answer = Http("GET", path, null, null, headers);
            // The body is used as the assertion message, so a failed call shows the service's
            // error text.
            Assert.True(answer.Item1 == HttpStatusCode.OK, answer.Item2);
            return Parse<T>(answer.Item2);
        }

        public static T Parse<T>(string json)
        {
            using (var ms = new MemoryStream(Encoding.UTF8.GetBytes(json)))
                return (T)new DataContractJsonSerializer(typeof(T)).ReadObject(ms);
        }

        public void Dispose()
        {
            // The current directory is moved out of Root first, because a folder in use as the
            // process's current directory cannot be deleted on Windows.
            foreach (var h in hosts) h.Close();
            Environment.CurrentDirectory = Path.GetTempPath();
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// xUnit gives every class marked [Collection("service")] this one fixture instance and does
    /// not run their tests in parallel with each other.
    /// </summary>
    [CollectionDefinition("service")]
    public class ServiceCollection : ICollectionFixture<ServiceFixture> { }
}
