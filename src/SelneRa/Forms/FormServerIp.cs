/*
 * A small dialog for editing the server address that starts with the value from the shared
 * settings. Test sends a fixed multiplication request to the typed address and reports the outcome
 * in a label without changing settings. Save writes the typed text into the settings, whether or
 * not it was tested, and closes the dialog with DialogResult.OK.
 */
using Grpc.Net.Client;
using GrpcServiceCalbetoInventor;
using SelneRa.LongStorage;
using SelneRa.MyGrpc;
using System;
using System.Drawing;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace SelneRa.Forms
{
    public class FormServerIp : Form
    {
        private TextBox ipTextBox;
        private Button testButton;
        private Button saveButton;
        private Label labelResult;

        public FormServerIp()
        {
            this.Text = "Change Server IP";
            this.Size = new Size(500, 260);

            var label = new Label { Text = "Enter IP Address:", Left = 10, Top = 20 };
            ipTextBox = new TextBox { Left = 120, Top = 20, Width = 150 };
            ipTextBox.Text = MySettings.appSettings.ServerAddress;
            labelResult = new Label { Text = "Result", Left = 10, Top = 50, Width = 480, Height = 100 };
            testButton = new Button { Text = "Test", Left = 50, Top = 180 };
            saveButton = new Button { Text = "Save", Left = 150, Top = 180 };

            this.Controls.Add(label);
            this.Controls.Add(labelResult);
            this.Controls.Add(ipTextBox);
            this.Controls.Add(testButton);
            this.Controls.Add(saveButton);

            testButton.Click += TestButton_Click;
            saveButton.Click += SaveButton_Click;
        }

        /// <summary>
        /// The returned task is not awaited; the outcome is visible only through labelResult.
        /// </summary>
        private void TestButton_Click(object sender, EventArgs e)
        {
            var ip = ipTextBox.Text;
            TestConnection(ip);
        }

        private void SaveButton_Click(object sender, EventArgs e)
        {
            var ip = ipTextBox.Text;
            SaveIpAddress(ip);
            DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// Returns true only when the reply arrives and checks out; any exception, including the
        /// deliberate mismatch below, lands in the catch, which colours the label and returns
        /// false.
        /// </summary>
        private async Task<bool> TestConnection(string ip)
        {
            try
            {
                labelResult.Text = $"Тестирование: «{ip}»...";
                labelResult.ForeColor = Color.Black;

                // The typed address is tested without being stored; only Save stores it.
                // Sample calculation 5 × 10; only a reply with C equal to 50 counts as a working
                // connection.
                var grpcRequest = new Multiply_Request { A = 5, B = 10 };
                var response = await GrpcOverJson.Multiply_Func_Json(grpcRequest, ip);

                // A null response makes response?.C null, and null != 50 is true, so a missing
                // reply is also treated as a failure.
                if (response?.C != 50)
                    throw new Exception("response?.C != 50");

                labelResult.Text = $"Получилось подключиться к: «{ip}»!";
                labelResult.ForeColor = Color.Green;

                return true;
            }
            catch (Exception ex)
            {
                // The full exception text, with stack trace, goes into the label after a line
                // break.
                labelResult.Text = $"Не получилось подключиться к: «{ip}» потому, что \r\n«{ex}»!";
                labelResult.ForeColor = Color.Red;

                return false;
            }
        }

        private void SaveIpAddress(string ip)
        {
            MySettings.appSettings.ServerAddress = ip;
        }
    }
}
