/*
 * Debug window for the history-saving gRPC service: it shows the service's last request text, its
 * last response text with any query exception, and a sending-state counter. Two checkboxes mirror
 * application settings, and buttons call sendData with different flag combinations. The
 * constructor subscribes to the service's static events and Grid_Unloaded removes those
 * subscriptions. Events can be raised off the UI thread, so each update method re-invokes itself
 * through the Dispatcher before it touches a control.
 */
using SelneRa.MyGrpc;
using System;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;
using SelneRa.LongStorage;
using SelneRa.MyInventor;
using System.Threading.Tasks;

namespace SelneRa.Forms.FormSendDocumentList
{
    public partial class WindowSendDocumentList : Window
    {
        public WindowSendDocumentList()
        {
            InitializeComponent();
            // Setting IsChecked here can raise the checkbox handlers, but they only write back the
            // value that was just read from settings.
            this.checkBoxRequesting.IsChecked = MySettings.appSettings.SendOpenedDocumentsToServer;
            this.checkBoxDebug.IsChecked = MySettings.appSettings.Form_checkBoxDebug;

            Service_HistorySave.LastRequestText_Change += Service_HistorySave_LastRequestText_Change;
            Service_HistorySave.LastResponseText_Change += Service_HistorySave_LastResponseText_Change;
            Service_HistorySave.EventOnQueryException += Service_HistorySave_EventOnQueryException;
            Service_HistorySave.DebugSendingStateChange += Service_HistorySave_DebugSendingStateChange;
            // Fills the request box at once instead of waiting for the first change event.
            Service_HistorySave_LastRequestText_Change();
        }

        private void Service_HistorySave_DebugSendingStateChange()
        {
            // When called from a worker thread, Invoke runs this same method synchronously on the
            // UI thread, and the early return stops the original call from touching controls
            // off-thread.
            if (this.Dispatcher.CheckAccess() == false)
            {
                Dispatcher.Invoke(Service_HistorySave_DebugSendingStateChange);
                return;
            }
            // Shows the counter, then the state text, for example counter 3 gives "3: " followed
            // by DebugSendingStateValue.
            this.textBoxDebugSendingState.Text = Service_HistorySave.DebugSendingStateCounter.ToString() + ": " + Service_HistorySave.DebugSendingStateValue;
            this.textBoxDebugSendingState.UpdateLayout();
        }

        /// <summary>
        /// Wired to both Checked and Unchecked in the XAML, so each change of the debug checkbox is
        /// saved.
        /// </summary>
        private void CheckBoxDebug_CheckStateChanged(object sender, EventArgs e)
        {
            MySettings.appSettings.Form_checkBoxDebug = this.checkBoxDebug.IsChecked == true;
        }

        private void checkBoxRequesting_Checked(object sender, RoutedEventArgs e)
        {
            MySettings.appSettings.SendOpenedDocumentsToServer = true;
        }

        private void checkBoxRequesting_Unchecked(object sender, RoutedEventArgs e)
        {
            MySettings.appSettings.SendOpenedDocumentsToServer = false;
        }

        public void textBoxRequest_update()
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                Dispatcher.Invoke(textBoxRequest_update);
                return;
            }

            // Any exception while reading or assigning the text is swallowed, so a failed refresh
            // never propagates back into the code that raised the event.
            try
            {
                this.textBoxRequest.Text = MyGrpc.Service_HistorySave.LastRequestText;
            }
            catch (Exception) { }
        }

        public void textBoxResponse_update()
        {
            if (this.Dispatcher.CheckAccess() == false)
            {
                Dispatcher.Invoke(textBoxResponse_update);
                return;
            }

            try
            {
                string exceptionText = "";
                // The exception message comes first and is separated from the response by three
                // line breaks; with no exception, only the response text is shown.
                if (Service_HistorySave.LastQueryException != null)
                    exceptionText = Service_HistorySave.LastQueryException.Message + "\r\n\r\n\r\n";
                this.textBoxResponse.Text = exceptionText + MyGrpc.Service_HistorySave.LastResponseText;
            }
            catch (Exception) { }
        }

        private void Button_RequestClear_Click(object sender, EventArgs e)
        {
            // The request runs on a pool thread so the UI stays responsive; both update methods
            // then marshal back through the Dispatcher.
            _ = Task.Run(async () =>
            {
                // This token source is never cancelled, so the send runs until it finishes on its
                // own.
                var cts = new System.Threading.CancellationTokenSource();
                await MyGrpc.Service_HistorySave.sendData(cts.Token, true, false);
                textBoxRequest_update();
                textBoxResponse_update();
            });
        }

        /// <summary>
        /// Same as the clear button except that the second sendData argument is false.
        /// </summary>
        private void button_Send_Click(object sender, EventArgs e)
        {

            _ = Task.Run(async () =>
            {
                var cts = new System.Threading.CancellationTokenSource();
                await MyGrpc.Service_HistorySave.sendData(cts.Token, false, false);
                textBoxRequest_update();
                textBoxResponse_update();
            });
        }

        private void Service_HistorySave_EventOnQueryException(Exception exception, DateTime time)
        {
            textBoxResponse_update();
        }

        private void Service_HistorySave_LastResponseText_Change()
        {
            textBoxResponse_update();
        }

        private void Service_HistorySave_LastRequestText_Change()
        {
            textBoxRequest_update();
        }

        private void NotifyIcon1_BalloonTipClicked(object sender, EventArgs e)
        {

        }

        private void Button_testNotify_Click(object sender, EventArgs e)
        {
            InventorHandler.ShowBalloonTip(300000, "Calbeto Inventor CRM. Проверка!", "Проверка вызова оповещения.", System.Windows.Forms.ToolTipIcon.Info, () =>
            {

            });

        }

        /// <summary>
        /// Checks a server by asking it to multiply 5 by 10 and accepting only 50 as the answer;
        /// the address is stored in settings before the request is made.
        /// </summary>
        private async Task<bool> TestConnection(string ip)
        {
            try
            {
                textBoxRequest.Text = $"Тестирование: «{ip}»...";
                textBoxRequest.Foreground = Brushes.Black;

                // Сохраняем адрес
                SaveIpAddress(ip);

                // Создаем запрос
                var grpcRequest = new GrpcServiceCalbetoInventor.Multiply_Request();
                grpcRequest.A = 5;
                grpcRequest.B = 10;

                // Отправляем запрос
                var response = await GrpcOverJson.Multiply_Func_Json(grpcRequest);
                // A null response also fails here, because response?.C is then null, which is not
                // equal to 50.
                if (response?.C != 50)
                    throw new Exception("response?.C != 50");

                textBoxRequest.Text = $"Получилось подключиться к: «{ip}»!";
                textBoxRequest.Foreground = Brushes.Green;

                return true; // Успешное подключение
            }
            catch (Exception ex)
            {
                // The full exception text, including its stack trace, is shown in red in the
                // request box.
                textBoxRequest.Text = $"Не получилось подключиться к: «{ip}» потому, что \r\n«{ex}»!";
                textBoxRequest.Foreground = Brushes.Red;

                return false; // Не удалось подключиться
            }
        }

        private void SaveIpAddress(string ip)
        {
            MySettings.appSettings.ServerAddress = ip;
        }

        private void ButtonDebugSendSameFromReverseSession_Click(object sender, RoutedEventArgs e)
        {
            var cts = new System.Threading.CancellationTokenSource();
            // The returned task is not awaited, so the click returns at once and the text boxes
            // are not refreshed by this handler.
            MyGrpc.Service_HistorySave.sendData(cts.Token, false, true);
        }

        private void ButtonDebugSendBlankFromReverseSession_Click(object sender, RoutedEventArgs e)
        {
            var cts = new System.Threading.CancellationTokenSource();
            // Differs from the handler above only in passing true as the second argument.
            MyGrpc.Service_HistorySave.sendData(cts.Token, true, true);
        }

        /// <summary>
        /// The service events are static, so removing the handlers stops them from calling into an
        /// unloaded window and keeping it alive.
        /// </summary>
        private void Grid_Unloaded(object sender, RoutedEventArgs e)
        {
            Service_HistorySave.LastRequestText_Change -= Service_HistorySave_LastRequestText_Change;
            Service_HistorySave.LastResponseText_Change -= Service_HistorySave_LastResponseText_Change;
            Service_HistorySave.EventOnQueryException -= Service_HistorySave_EventOnQueryException;
            Service_HistorySave.DebugSendingStateChange -= Service_HistorySave_DebugSendingStateChange;

        }

        /// <summary>
        /// Refreshes both boxes so that changes made while the grid was unloaded are shown.
        /// </summary>
        private void Grid_Loaded(object sender, RoutedEventArgs e)
        {
            Service_HistorySave_LastRequestText_Change();
            Service_HistorySave_LastResponseText_Change();
        }
    }
}
