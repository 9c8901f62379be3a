/*
 * Xunit tests that load the add-in through InventorHost.Program.LoadAddIn from SelneRa.addin,
 * activate it with a new Application, and check the ribbon buttons, console capture, a clicked
 * notification balloon, the background sending loop and how a failed send is recorded.
 * MySettings.appSettings is static and shared by all tests, so the base class points it at
 * TestSetup.ServerAddress before activating and turns sending and debug off before deactivating.
 */
using Inventor;
using SelneRa.LongStorage;
using SelneRa.MyDebug;
using SelneRa.MyGrpc;
using SelneRa.MyInventor;
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Xunit;

namespace SelneRa.Tests
{
    /// <summary>
    /// Each test runs with the add-in activated as the Inventor stand-in host loads it, in a new
    /// Inventor session, and the server stand-in running.
    /// </summary>
    public abstract class ActivatedAddIn : IDisposable
    {
        protected readonly Inventor.Application inventor = new Inventor.Application { MainFrameHWND = new Random().Next() };
        protected readonly ApplicationAddInServer addIn =
            InventorHost.Program.LoadAddIn(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "SelneRa.addin"));

        /// <summary>
        /// Field initializers run before this body, so inventor and addIn already exist when
        /// Activate is called.
        /// </summary>
        protected ActivatedAddIn()
        {
            // Set before Activate, so the loop started by Activate sends to the test server.
            MySettings.appSettings.ServerAddress = TestSetup.ServerAddress;
            addIn.Activate(new ApplicationAddInSite(inventor), true);
        }

        public virtual void Dispose()
        {
            // Reset before Deactivate so that the next test starts with sending and debug off.
            MySettings.appSettings.SendOpenedDocumentsToServer = false;
            MySettings.appSettings.Form_checkBoxDebug = false;
            addIn.Deactivate();
        }
    }

    public class AddInTests : ActivatedAddIn
    {

        [Fact]
        public void Activation_AddsTheButtonsCapturesConsoleAndShowsClickableNotifications_UntilDeactivated()
        {
            // Flattens every ribbon, tab and panel; Activate made a single panel, so the names
            // come in AddButton order.
            var buttons = inventor.UserInterfaceManager.Ribbons.SelectMany(r => r.RibbonTabs)
                .SelectMany(t => t.RibbonPanels).SelectMany(p => p.CommandControls).Select(b => b.DisplayName);
            Assert.Equal(new[] { "Отправка документов", "Адрес сервера", "Консоль" }, buttons);

            var changes = 0;
            Action changed = () => changes++;
            // The handler is attached only around this one WriteLine, so the count comes from that
            // write alone.
            ConsoleCapturer.textWriter.Changed += changed;
            Console.WriteLine("строка в консоли");
            ConsoleCapturer.textWriter.Changed -= changed;
            Assert.Contains("строка в консоли", ConsoleCapturer.textWriter.GetText());
            Assert.True(changes > 0);

            var clicked = false;
            InventorHandler.ShowBalloonTip(3000, "Проверка!", "Проверка вызова оповещения.", ToolTipIcon.Info, () => clicked = true);
            // The user clicks the balloon, which Mono shows as a form of its own.
            TestSetup.PumpUntil(() => System.Windows.Forms.Application.OpenForms.Count > 0);
            // Calls the protected Control.OnMouseDown on the first open form by reflection, as a
            // left click at (5, 5).
            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance)
                .Invoke(System.Windows.Forms.Application.OpenForms[0], new object[] { new MouseEventArgs(MouseButtons.Left, 1, 5, 5, 0) });
            TestSetup.PumpUntil(() => clicked);

            addIn.Deactivate();
            // Assert.Throws requires the exact type Exception, not a subclass.
            Assert.Throws<Exception>(() => InventorHandler.ShowBalloonTip(3000, "Проверка!", "", ToolTipIcon.Info, null));
        }

        [Fact]
        public void SendingSession_SendsWhileTheSettingIsOn_AndStopsOnDeactivation()
        {
            inventor.Documents.Open("/docs/Рама.iam");
            var counter = Service_HistorySave.DebugSendingStateCounter;
            // Longer than one 3-second interval: the loop is running, but with the setting off it
            // skips sendData, so the counter must not move.
            Thread.Sleep(4000);
            Assert.Equal(counter, Service_HistorySave.DebugSendingStateCounter);

            var changes = 0;
            Action changed = () => changes++;
            Service_HistorySave.DebugSendingStateChange += changed;
            MySettings.appSettings.SendOpenedDocumentsToServer = true;
            TestSetup.PumpUntil(() => Service_HistorySave.DebugSendingStateCounter > counter);
            Service_HistorySave.DebugSendingStateChange -= changed;
            Assert.True(changes > 0);
            Assert.Equal("отправлено", Service_HistorySave.DebugSendingStateValue);
            // Debug is off, so the request text is the plain list, which contains the path.
            Assert.Contains("/docs/Рама.iam", Service_HistorySave.LastRequestText);

            addIn.Deactivate();
            // Gives a pass already in flight time to finish before the counter is read; the next 4
            // seconds exceed an interval, so an unchanged counter shows the loop stopped.
            Thread.Sleep(500);
            counter = Service_HistorySave.DebugSendingStateCounter;
            Thread.Sleep(4000);
            Assert.Equal(counter, Service_HistorySave.DebugSendingStateCounter);
        }

        [Fact]
        public void FailedQuery_IsKeptAndRaised_UntilASendSucceeds()
        {
            Exception raised = null;
            Action<Exception, DateTime> onException = (ex, time) => raised = ex;
            Service_HistorySave.EventOnQueryException += onException;
            // The send must fail, because the test asserts an exception was raised.
            MySettings.appSettings.ServerAddress = TestSetup.FreeLoopbackAddress();
            Send();
            Service_HistorySave.EventOnQueryException -= onException;

            Assert.NotNull(raised);
            Assert.Same(raised, Service_HistorySave.LastQueryException);

            MySettings.appSettings.ServerAddress = TestSetup.ServerAddress;
            Send();
            // One successful answer is enough to clear the stored failure.
            Assert.Null(Service_HistorySave.LastQueryException);
        }

        /// <summary>
        /// Sends as a button on the UI thread does: the answer comes back through the window messages.
        /// </summary>
        private static void Send()
        {
            // Default arguments: documents are sent and the debug counter is not touched.
            var sending = Service_HistorySave.sendData();
            TestSetup.PumpUntil(() => sending.IsCompleted);
        }
    }
}
