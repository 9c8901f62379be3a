/*
 * Builds a HistorySaveRequest from the Windows user name, the Inventor window session hex and the
 * open documents, sends it through GrpcOverJson.HistorySave_Func_Json, and publishes readable
 * texts of the request and answer in static properties, each followed by its change event. A
 * failed send never reaches the caller: it is stored in LastQueryException and raised through
 * EventOnQueryException. StartSendingSession runs a loop on a pool thread that calls sendData
 * every few seconds, and StopSendingSession cancels it. All state is static and shared by that
 * loop and the screens that call sendData directly.
 */
using Caldetor;
using Google.Protobuf;
using GrpcServiceCalbetoInventor;
using SelneRa.LongStorage;
using SelneRa.MyInventor;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;

namespace SelneRa.MyGrpc
{
    /// <summary>
    /// Sends the list of documents open in this Inventor window to the server, and keeps the last
    /// request, answer and failure for the screens.
    /// </summary>
    public static class Service_HistorySave
    {
        /// <summary>
        /// The pause after each pass, so passes are at least 3 seconds apart, plus the time a send
        /// takes.
        /// </summary>
        private static readonly TimeSpan SendingInterval = TimeSpan.FromSeconds(3);
        /// <summary>
        /// The source of the loop made by the last StartSendingSession; StopSendingSession cancels
        /// only this one.
        /// </summary>
        private static CancellationTokenSource sendingSession;

        /// <summary>
        /// Set before the request goes out, so it shows the request even when the send then fails.
        /// </summary>
        public static string LastRequestText { get; private set; } = "";
        /// <summary>
        /// Changes only on a successful answer; after a failure it still holds the previous
        /// answer's text.
        /// </summary>
        public static string LastResponseText { get; private set; } = "";
        /// <summary>
        /// Null after a successful answer, the caught exception after a failed one.
        /// </summary>
        public static Exception LastQueryException { get; private set; }
        public static int DebugSendingStateCounter { get; private set; }
        public static string DebugSendingStateValue { get; private set; } = "";

        /// <summary>
        /// Raised on the thread that runs sendData; for sends made by the loop, this is a pool
        /// thread, so UI handlers must marshal to the UI thread.
        /// </summary>
        public static event Action LastRequestText_Change;
        public static event Action LastResponseText_Change;
        public static event Action DebugSendingStateChange;
        public static event Action<Exception, DateTime> EventOnQueryException;

        /// <param name="forceUpdateManually">true sends an empty list.</param>
        /// <param name="fromReverseSession">true for a send of the background sending session: it
        /// advances DebugSendingStateCounter and DebugSendingStateValue.</param>
        public static async Task sendData(CancellationToken cancellationToken = default, bool forceUpdateManually = false, bool fromReverseSession = false)
        {
            // Building, formatting and sending all sit in this try, so any failure ends in the
            // catch below.
            try
            {
                var request = new HistorySaveRequest
                {
                    UserName = Environment.UserName,
                    InventorWindowSessionStringHex = InventorHandler.InventorWindowSessionStringHex,
                };
                if (!forceUpdateManually)
                {
                    foreach (var (fullFileName, status) in InventorHandler.GetOpenDocuments())
                    {
                        // Every status other than PASSIVE counts as active.
                        var documents = status == DocOpenStatus.PASSIVE ? request.PassiveDocuments : request.ActiveDocuments;
                        documents.Add(new HistoryRowToSave { FullFileName = fullFileName });
                    }
                }
                // With the debug checkbox on, the full protobuf JSON is shown; otherwise two
                // titled lists, e.g. one active "/docs/Рама.iam" and no passive document gives
                // "Активные:\r\n    /docs/Рама.iam\r\nПассивные:\r\n".
                LastRequestText = MySettings.appSettings.Form_checkBoxDebug ? JsonFormatter.Default.Format(request)
                    : List("Активные", request.ActiveDocuments.Select(d => d.FullFileName))
                    + List("Пассивные", request.PassiveDocuments.Select(d => d.FullFileName));
                LastRequestText_Change?.Invoke();

                // A cancelled token surfaces here as an exception, which the catch stores like any
                // other failure.
                var response = await GrpcOverJson.HistorySave_Func_Json(request, cancellationToken);
                LastQueryException = null;
                // The plain text is a count line followed by three lists; each coincidence becomes
                // "document: user1, user2".
                LastResponseText = MySettings.appSettings.Form_checkBoxDebug ? JsonFormatter.Default.Format(response)
                    : $"Принято: {response.CountOk}, ошибок: {response.CountErrors}\r\n"
                    + List("Добавлены", response.DocumentNamesAdded)
                    + List("Удалены", response.DocumentNamesRemoved)
                    + List("Открыты у других", response.Coincidences.Select(c => c.DocumentName + ": " + string.Join(", ", c.Coincidences.Select(u => u.UserName))));
                LastResponseText_Change?.Invoke();
            }
            catch (Exception ex)
            {
                LastQueryException = ex;
                // The handler gets the local time of the failure.
                EventOnQueryException?.Invoke(ex, DateTime.Now);
            }

            // Outside the try, so a pass of the loop advances the counter whether it succeeded or
            // failed; the value is the failure message or "отправлено".
            if (fromReverseSession)
            {
                DebugSendingStateCounter++;
                DebugSendingStateValue = LastQueryException?.Message ?? "отправлено";
                DebugSendingStateChange?.Invoke();
            }
        }

        private static string List(string title, IEnumerable<string> lines)
        {
            // Each line is indented by four spaces and ends with \r\n; an empty sequence gives
            // only the title line, e.g. "Удалены:\r\n".
            return title + ":\r\n" + string.Concat(lines.Select(line => "    " + line + "\r\n"));
        }

        /// <summary>
        /// Starts the background sending session: every few seconds, while SendOpenedDocumentsToServer
        /// is on, it sends the open documents.
        /// </summary>
        public static void StartSendingSession()
        {
            sendingSession = new CancellationTokenSource();
            var token = sendingSession.Token;
            // Not awaited: the loop runs on a pool thread and the caller returns at once.
            Task.Run(async () =>
            {
                while (!token.IsCancellationRequested)
                {
                    // The setting is read on every pass, so turning it on or off takes effect
                    // within one interval without a restart.
                    if (MySettings.appSettings.SendOpenedDocumentsToServer)
                        await sendData(token, false, true);
                    // The token ends a wait at once; Task.Delay then throws, which ends the loop's
                    // task.
                    await Task.Delay(SendingInterval, token);
                }
            });
        }

        public static void StopSendingSession()
        {
            // The null check makes a call before any Start do nothing.
            sendingSession?.Cancel();
        }
    }
}
