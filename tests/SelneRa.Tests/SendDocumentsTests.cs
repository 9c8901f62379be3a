/*
 * UI tests on Form_SendDocumentsSettings with the add-in active: they open documents in the
 * Application, click the form's buttons by their text, and read the request and answer texts from
 * the first two text boxes. They cover a send, a send after closing a document, the empty send,
 * the debug checkbox, and a document another user has open.
 */
using SelneRa.Forms;
using SelneRa.LongStorage;
using System.Linq;
using System.Net;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace SelneRa.Tests
{
    /// <summary>
    /// The send-documents screen of the earlier version, opened under Xvfb with the add-in active.
    /// </summary>
    public class SendDocumentsTests : ActivatedAddIn
    {
        /// <summary>
        /// Derived field initializers run before the base constructor, so the form is built before
        /// Activate but shown after it.
        /// </summary>
        private readonly Form_SendDocumentsSettings form = new Form_SendDocumentsSettings();
        private readonly TextBox request;
        private readonly TextBox response;

        public SendDocumentsTests()
        {
            form.Show();
            // Relies on control order: the first TextBox shows the request, the second the answer.
            var textBoxes = form.Controls.OfType<TextBox>().ToList();
            request = textBoxes[0];
            response = textBoxes[1];
        }

        public override void Dispose()
        {
            form.Dispose();
            base.Dispose();
        }

        private void Click(string text)
        {
            // Single throws when no button, or more than one, has this text.
            form.Controls.OfType<Button>().Single(b => b.Text == text).PerformClick();
        }

        [Fact]
        public void Send_ShowsTheOpenDocumentsAndTheServersAnswer_AndTheEmptySendRemovesThem()
        {
            // One document is opened visible and one is not; the expected texts list the first
            // under "Активные" and the second under "Пассивные".
            var frame = inventor.Documents.Open("/docs/Рама.iam");
            inventor.Documents.Open("/docs/Деталь.ipt", false);

            Click("button_Send");
            TestSetup.PumpUntil(() => response.Text.Contains("Принято: 2"));
            Assert.Equal("Активные:\r\n    /docs/Рама.iam\r\nПассивные:\r\n    /docs/Деталь.ipt\r\n", request.Text);
            Assert.Contains("Добавлены:\r\n    /docs/Рама.iam\r\n    /docs/Деталь.ipt\r\n", response.Text);

            // Closing removes the document, so the next answer reports it under "Удалены" and
            // counts one.
            frame.Close();
            Click("button_Send");
            TestSetup.PumpUntil(() => response.Text.Contains("Принято: 1"));
            Assert.Contains("Удалены:\r\n    /docs/Рама.iam\r\n", response.Text);

            // This button sends an empty list, as the request text asserted below shows, so the
            // remaining document is reported removed and the count drops to 0.
            Click("button_RequestClear");
            TestSetup.PumpUntil(() => response.Text.Contains("Принято: 0"));
            Assert.Equal("Активные:\r\nПассивные:\r\n", request.Text);
            Assert.Contains("Удалены:\r\n    /docs/Деталь.ipt\r\n", response.Text);
        }

        [Fact]
        public void DebugCheckbox_IsSaved_AndShowsTheFullJson()
        {
            inventor.Documents.Open("/docs/Рама.iam");
            // Changing the checkbox writes the setting at once, before any send.
            form.Controls.OfType<CheckBox>().Single(c => c.Text.StartsWith("Debug")).CheckState = CheckState.Checked;
            Assert.True(MySettings.appSettings.Form_checkBoxDebug);

            Click("button_Send");
            // Protobuf JSON uses lowerCamelCase field names, hence "countOk" and "fullFileName".
            TestSetup.PumpUntil(() => response.Text.Contains("\"countOk\""));
            Assert.Contains("\"fullFileName\": \"/docs/Рама.iam\"", request.Text);
        }

        [Fact]
        public void OtherUsersWithTheSameDocument_AreShown()
        {
            // Another user's Inventor session has the document open.
            var json = "{\"userName\": \"Другой\", \"activeDocuments\": [{\"fullFileName\": \"/docs/Общий.iam\"}]}";
            // Posts a HistorySave request straight to the test server as another user, without a
            // session hex, so the add-in's later send finds that user under coincidences.
            new WebClient { Encoding = Encoding.UTF8 }.UploadString(TestSetup.ServerAddress + "/HistorySave", json);
            inventor.Documents.Open("/docs/Общий.iam");

            Click("button_Send");
            TestSetup.PumpUntil(() => response.Text.Contains("Открыты у других:\r\n    /docs/Общий.iam: Другой\r\n"));
        }
    }
}
