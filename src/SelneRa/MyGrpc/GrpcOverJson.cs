using Google.Protobuf;
using GrpcServiceCalbetoInventor;
using SelneRa.LongStorage;
using System.Net.Http;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace SelneRa.MyGrpc
{
    /// <summary>
    /// Calls the server's methods with protobuf JSON over HTTP: each request is posted to the stored
    /// server address, or to the one given for a test, plus "/" and the method's name. A failed status
    /// or an unreachable server throws.
    /// </summary>
    public static class GrpcOverJson
    {
        private static readonly HttpClient httpClient = new HttpClient();

        public static Task<Multiply_Response> Multiply_Func_Json(Multiply_Request request, string serverAddress = null)
        {
            return Post("Multiply", request, Multiply_Response.Parser, CancellationToken.None, serverAddress);
        }

        public static Task<Caldetor.TestResponse> TestFunc_Json(Caldetor.TestRequest request)
        {
            return Post("Test", request, Caldetor.TestResponse.Parser, CancellationToken.None);
        }

        public static Task<HistorySaveResponse> HistorySave_Func_Json(HistorySaveRequest request, CancellationToken cancellationToken)
        {
            return Post("HistorySave", request, HistorySaveResponse.Parser, cancellationToken);
        }

        private static async Task<T> Post<T>(string method, IMessage request, MessageParser<T> parser, CancellationToken cancellationToken, string serverAddress = null)
            where T : IMessage<T>
        {
            var content = new StringContent(JsonFormatter.Default.Format(request), Encoding.UTF8, "application/json");
            using var response = await httpClient.PostAsync((serverAddress ?? MySettings.appSettings.ServerAddress) + "/" + method, content, cancellationToken);
            response.EnsureSuccessStatusCode();
            return parser.ParseJson(await response.Content.ReadAsStringAsync());
        }
    }
}
