/*
 * Tests of the server-address setting and its two screens; they run without activating the add-in.
 * They check that setting ServerAddress raises its event once and is saved to the file, that the
 * view model enables Save only for a different address and reports a test answer, and that
 * FormServerIp's Test checks the typed address without storing it, while Save stores it.
 */
using SelneRa.Forms;
using SelneRa.Forms.WindowSettings;
using SelneRa.LongStorage;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace SelneRa.Tests
{
    public class ServerAddressTests
    {
        [Fact]
        public void ServerAddress_RaisesItsEvent_AndIsReadBackFromTheFile()
        {
            var changes = 0;
            System.Action changed = () => changes++;
            MySettings.appSettings.ServerAddress_change += changed;
            MySettings.appSettings.ServerAddress = "http://127.0.0.1:5999";
            MySettings.appSettings.ServerAddress_change -= changed;

            Assert.Equal(1, changes);
            // Load reads the settings back from the file, proving that the setter saved them.
            Assert.Equal("http://127.0.0.1:5999", MySettings.Load().ServerAddress);
        }

        [Fact]
        public void ViewModel_SaveIsEnabledOnlyForAnotherAddress_AndTestReportsTheServersAnswer()
        {
            MySettings.appSettings.ServerAddress = TestSetup.ServerAddress;
            using var viewModel = new ServerAddressViewModel();
            // Same address as the stored one, so Save must be disabled; a different one enables
            // it.
            viewModel.TextBoxAddress = TestSetup.ServerAddress;
            Assert.False(viewModel.SaveCommand.CanExecute(null));
            viewModel.TextBoxAddress = "http://127.0.0.1:5999";
            Assert.True(viewModel.SaveCommand.CanExecute(null));

            viewModel.TestConnectionCommand.Execute(null);
            // The status begins with "Тестируется" while the check runs; the wait ends when it
            // changes.
            TestSetup.PumpUntil(() => !viewModel.ConnectionStatus.StartsWith("Тестируется"));
            Assert.StartsWith("Подключение успешно", viewModel.ConnectionStatus);
            Assert.Contains("userName", viewModel.ConnectionStatus);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void FormServerIp_Test_ShowsWhetherTheTypedServerAnswers_AndOnlySaveStoresIt(bool serverRuns)
        {
            // The typed and stored addresses swap between the two cases, so the result shows that
            // Test used the typed address and not the stored one.
            var address = serverRuns ? TestSetup.ServerAddress : TestSetup.FreeLoopbackAddress();
            var stored = serverRuns ? TestSetup.FreeLoopbackAddress() : TestSetup.ServerAddress;
            MySettings.appSettings.ServerAddress = stored;
            using var form = new FormServerIp();
            form.Show();
            form.Controls.OfType<TextBox>().Single().Text = address;
            form.Controls.OfType<Button>().Single(b => b.Text == "Test").PerformClick();
            // The result label is told apart from other labels only by its width of 480.
            var result = form.Controls.OfType<Label>().Single(l => l.Width == 480);
            TestSetup.PumpUntil(() => !result.Text.StartsWith("Тестирование"));

            Assert.StartsWith(serverRuns ? "Получилось подключиться" : "Не получилось подключиться", result.Text);
            Assert.Equal(serverRuns ? Color.Green : Color.Red, result.ForeColor);
            // Test alone must leave the stored address unchanged.
            Assert.Equal(stored, MySettings.appSettings.ServerAddress);

            form.Controls.OfType<Button>().Single(b => b.Text == "Save").PerformClick();
            Assert.Equal(address, MySettings.appSettings.ServerAddress);
        }
    }
}
