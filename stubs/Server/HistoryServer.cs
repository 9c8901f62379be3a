// Stand-in for the GrpcServiceCalbetoInventor server, which is not in this repo: a small HTTP server
// on a loopback address that answers the add-in's protobuf JSON requests and prints each one.
using Caldetor;
using Google.Protobuf;
using GrpcServiceCalbetoInventor;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Server
{
    public class HistoryServer : IDisposable
    {
        private readonly HttpListener listener = new HttpListener();
        // The last list of each Inventor session, by user name and session hex.
        private readonly Dictionary<(string UserName, string Session), HashSet<string>> sessions = new();

        public static void Main(string[] args)
        {
            using var server = new HistoryServer(args[0]);
            Console.WriteLine("Listening on " + args[0]);
            Thread.Sleep(Timeout.Infinite);
        }

        public HistoryServer(string address)
        {
            listener.Prefixes.Add(address.TrimEnd('/') + "/");
            listener.Start();
            Task.Run(Serve);
        }

        private async Task Serve()
        {
            while (listener.IsListening)
            {
                HttpListenerContext context;
                try { context = await listener.GetContextAsync(); }
                catch (Exception) when (!listener.IsListening) { return; }
                using var response = context.Response;
                try
                {
                    var body = new StreamReader(context.Request.InputStream, Encoding.UTF8).ReadToEnd();
                    var answer = Answer(context.Request.Url.AbsolutePath.Trim('/'), body);
                    var json = JsonFormatter.Default.Format(answer);
                    Console.WriteLine($"{context.Request.Url.AbsolutePath} {body} -> {json}");
                    var bytes = Encoding.UTF8.GetBytes(json);
                    response.ContentType = "application/json";
                    response.OutputStream.Write(bytes, 0, bytes.Length);
                }
                catch (Exception ex)
                {
                    Console.WriteLine($"{context.Request.Url.AbsolutePath} failed: {ex.Message}");
                    response.StatusCode = ex is KeyNotFoundException ? 404 : 400;
                }
            }
        }

        private IMessage Answer(string method, string body)
        {
            switch (method)
            {
                case "Multiply":
                    var multiply = Multiply_Request.Parser.ParseJson(body);
                    return new Multiply_Response { C = multiply.A * multiply.B };
                case "Test":
                    return new TestResponse { Message = "Привет, " + TestRequest.Parser.ParseJson(body).UserName + "!" };
                case "HistorySave":
                    return HistorySave(HistorySaveRequest.Parser.ParseJson(body));
                default:
                    throw new KeyNotFoundException(method);
            }
        }

        private HistorySaveResponse HistorySave(HistorySaveRequest request)
        {
            var rows = request.ActiveDocuments.Concat(request.PassiveDocuments).ToList();
            var names = new HashSet<string>(rows.Select(r => r.FullFileName).Where(name => name != ""));
            var response = new HistorySaveResponse
            {
                CountOk = (ulong)names.Count,
                CountErrors = (ulong)rows.Count(r => r.FullFileName == ""),
            };
            lock (sessions)
            {
                var key = (request.UserName, request.InventorWindowSessionStringHex);
                var previous = sessions.TryGetValue(key, out var last) ? last : new HashSet<string>();
                sessions[key] = names;
                response.DocumentNamesAdded.AddRange(names.Except(previous));
                response.DocumentNamesRemoved.AddRange(previous.Except(names));
                foreach (var name in names)
                {
                    var others = sessions.Where(s => s.Key.UserName != request.UserName && s.Value.Contains(name))
                        .Select(s => s.Key.UserName).Distinct().ToList();
                    if (others.Count > 0)
                        response.Coincidences.Add(new DocumentCoincidences
                        {
                            DocumentName = name,
                            Coincidences = { others.Select(user => new HistoryCoincidence { UserName = user }) },
                        });
                }
            }
            response.DocumentNamesAdded2 = string.Join(", ", response.DocumentNamesAdded);
            response.DocumentNamesRemoved2 = string.Join(", ", response.DocumentNamesRemoved);
            return response;
        }

        public void Dispose()
        {
            listener.Close();
        }
    }
}
