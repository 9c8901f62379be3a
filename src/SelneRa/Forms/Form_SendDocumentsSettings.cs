/*
 * A settings window for sending the list of opened documents to the server, showing the last
 * request and response text side by side. Buttons start a send on a thread-pool thread, and the
 * text boxes refresh afterwards. They also refresh whenever the static Service_HistorySave change
 * events fire, which can happen from any thread. Two check boxes write their state straight into
 * the shared settings on each change, so Save only closes the dialog. The form subscribes to the
 * static events in its constructor and unsubscribes in Dispose.
 */
using GrpcServiceCalbetoInventor;
using SelneRa.LongStorage;
using SelneRa.MyGrpc;
using SelneRa.MyInventor;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelneRa.Forms
{
    public class Form_SendDocumentsSettings : Form
    {
        private Button button_Send;
        private Button button_RequestClear;
        private Button saveButton;
        private Button button_testNotify;
        private TextBox textBoxRequest;
        private TextBox textBoxResponse;
        private CheckBox checkBoxRequesting;
        private CheckBox checkBoxDebug;

        private IContainer components = null;

        public Form_SendDocumentsSettings()
        {
            // Must run first: every field used below, including the text boxes read by the update
            // methods, is created here.
            InitializeComponent();

            textBoxRequest_update();
            textBoxResponse_update();

            this.Controls.Add(textBoxRequest);
            this.Controls.Add(textBoxResponse);
            this.Controls.Add(checkBoxRequesting);
            this.Controls.Add(checkBoxDebug);

            this.Controls.Add(button_Send);
            this.Controls.Add(button_RequestClear);
            this.Controls.Add(button_testNotify);
            this.Controls.Add(saveButton);

            button_Send.Click += button_Send_Click;
            button_RequestClear.Click += Button_RequestClear_Click;
            saveButton.Click += SaveButton_Click;

            button_testNotify.Click += Button_testNotify_Click;

            // These are static events; Dispose unsubscribes the form.
            Service_HistorySave.LastRequestText_Change += Service_HistorySave_LastRequestText_Change;
            Service_HistorySave.LastResponseText_Change += Service_HistorySave_LastResponseText_Change;

            checkBoxRequesting.CheckStateChanged += CheckBoxRequesting_CheckStateChanged;
            checkBoxDebug.CheckStateChanged += CheckBoxDebug_CheckStateChanged;

            // Assigning Checked after the handlers are attached raises CheckStateChanged when the
            // value changes, which writes the same value back to the settings.
            checkBoxRequesting.Checked = MySettings.appSettings.SendOpenedDocumentsToServer;
            checkBoxDebug.Checked = MySettings.appSettings.Form_checkBoxDebug;
        }

        private void CheckBoxDebug_CheckStateChanged(object sender, EventArgs e)
        {
            MySettings.appSettings.Form_checkBoxDebug = checkBoxDebug.Checked;
        }

        private void CheckBoxRequesting_CheckStateChanged(object sender, EventArgs e)
        {
            MySettings.appSettings.SendOpenedDocumentsToServer = checkBoxRequesting.Checked;
        }

        /// <summary>
        /// Callable from any thread: off the UI thread it re-enters itself through Invoke, which
        /// blocks until the UI thread has run it. Exceptions during the update are swallowed, so a
        /// failed update leaves the old text.
        /// </summary>
        public void textBoxRequest_update()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(textBoxRequest_update));
                return;
            }

            try
            {
                textBoxRequest.Text = Service_HistorySave.LastRequestText;
                textBoxRequest.Invalidate();
                textBoxRequest.Update();
            }
            catch (Exception) { }
        }
        public void textBoxResponse_update()
        {
            if (InvokeRequired)
            {
                Invoke(new Action(textBoxResponse_update));
                return;
            }

            try
            {
                textBoxResponse.Text = Service_HistorySave.LastResponseText;
                textBoxResponse.Invalidate();
                textBoxResponse.Update();
            }
            catch (Exception) { }
        }

        /// <summary>
        /// Runs sendData with forceUpdateManually true off the UI thread so the window stays
        /// responsive; the update methods marshal themselves back to the UI thread.
        /// </summary>
        private void Button_RequestClear_Click(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await Service_HistorySave.sendData(forceUpdateManually: true);
                textBoxRequest_update();
                textBoxResponse_update();

                // Refresh is marshalled to the UI thread as well.
                Invoke(new Action(this.Refresh));
            });
        }

        /// <summary>
        /// Same flow as Button_RequestClear_Click except that sendData gets forceUpdateManually
        /// false.
        /// </summary>
        private void button_Send_Click(object sender, EventArgs e)
        {
            Task.Run(async () =>
            {
                await Service_HistorySave.sendData(forceUpdateManually: false);
                textBoxRequest_update();
                textBoxResponse_update();

                Invoke(new Action(this.Refresh));
            });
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

        /// <summary>
        /// Shows a 3000 ms balloon tip with an empty click callback, only to check that
        /// notifications appear.
        /// </summary>
        private void Button_testNotify_Click(object sender, EventArgs e)
        {
            InventorHandler.ShowBalloonTip(3000, "Calbeto Inventor CRM. Проверка!", "Проверка вызова оповещения.", ToolTipIcon.Info, () =>
            {
            });
        }

        /// <summary>
        /// The check boxes have already stored their values, so nothing remains to save here.
        /// </summary>
        private void SaveButton_Click(object sender, EventArgs e)
        {
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Unlike FormServerIp, this stores the address first and then calls Multiply_Func_Json
        /// without an explicit address. A null or wrong reply goes to the catch and returns false,
        /// leaving the address saved even when the test fails.
        /// </summary>
        private async Task<bool> TestConnection(string ip)
        {
            try
            {
                textBoxRequest.Text = $"Тестирование: «{ip}»...";
                textBoxRequest.ForeColor = Color.Black;

                SaveIpAddress(ip);
                var grpcRequest = new Multiply_Request { A = 5, B = 10 };
                var response = await GrpcOverJson.Multiply_Func_Json(grpcRequest);

                if (response?.C != 50)
                    throw new Exception("response?.C != 50");

                textBoxRequest.Text = $"Получилось подключиться к: «{ip}»!";
                textBoxRequest.ForeColor = Color.Green;

                return true;
            }
            catch (Exception ex)
            {
                textBoxRequest.Text = $"Не получилось подключиться к: «{ip}» потому, что \r\n«{ex}»!";
                textBoxRequest.ForeColor = Color.Red;

                return false;
            }
        }

        private void SaveIpAddress(string ip)
        {
            MySettings.appSettings.ServerAddress = ip;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The events are static, so without these lines they would keep referencing, and
            // calling into, a disposed form.
            Service_HistorySave.LastRequestText_Change -= Service_HistorySave_LastRequestText_Change;
            Service_HistorySave.LastResponseText_Change -= Service_HistorySave_LastResponseText_Change;
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.SuspendLayout();

            this.Text = "Change Server IP";
            this.Size = new Size(1500, 660);

            var label = new Label { Text = "Отправка списка документов:", Left = 10, Top = 20, Width = 90 };

            button_Send = new Button { Text = "button_Send", Left = 50, Top = 60, Width = 90 };
            button_RequestClear = new Button { Text = "button_RequestClear", Left = 150, Top = 60, Width = 90 };
            saveButton = new Button { Text = "Save", Left = 350, Top = 60 };


            button_testNotify = new Button { Text = "TestNotify", Left = 250, Top = 60 };

            int spaceBetweenTextBoxes = 10;
            int textBoxWidth = (this.ClientSize.Width - (spaceBetweenTextBoxes * 3)) / 2;
            textBoxRequest = new TextBox
            {
                Text = "Result",
                Left = spaceBetweenTextBoxes,
                Top = 150,
                Width = textBoxWidth,
                Height = this.ClientSize.Height - spaceBetweenTextBoxes - 150,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            }; //textBoxRequest

            textBoxResponse = new TextBox
            {
                Text = "Result",
                Left = spaceBetweenTextBoxes * 2 + textBoxWidth,
                Top = 150,
                Width = textBoxWidth,
                Height = this.ClientSize.Height - spaceBetweenTextBoxes - 150,
                Multiline = true,
                ReadOnly = true,
                ScrollBars = ScrollBars.Vertical,
                Dock = DockStyle.Fill,
                Anchor = AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right
            }; //textBoxResponse

            checkBoxRequesting = new CheckBox { Text = "Отправлять список документов на сервер", Left = spaceBetweenTextBoxes, Top = 120, Width = (this.ClientSize.Width - (3 * spaceBetweenTextBoxes)) / 2 };
            checkBoxDebug = new CheckBox { Text = "Debug представление в textBox", Left = (this.ClientSize.Width + spaceBetweenTextBoxes) / 2, Top = 120, Width = (this.ClientSize.Width - (3 * spaceBetweenTextBoxes)) / 2 };

            // Form1
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "Form1";
            this.StartPosition = FormStartPosition.WindowsDefaultBounds;

            this.ResumeLayout(false);
        }

        #endregion
    }
}
