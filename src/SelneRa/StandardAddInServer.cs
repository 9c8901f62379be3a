/*
 * Inventor's add-in entry point: Activate stores the Application for InventorHandler, starts
 * console capture, the notification icon and the background sending loop, and then adds a
 * "SelneRa" panel to the Tools tab of the Assembly ribbon with three buttons, each opening its own
 * window. Deactivate undoes these steps in reverse order, clearing the stored Application last.
 */
using Inventor;
using SelneRa.Form1;
using SelneRa.Forms.FormSendDocumentList;
using SelneRa.Forms.WindowConsoleOut;
using SelneRa.Forms.WindowSettings;
using SelneRa.MyDebug;
using SelneRa.MyGrpc;
using SelneRa.MyInventor;
using System;
using System.Runtime.InteropServices;

namespace SelneRa
{
    /// <summary>
    /// The add-in's start: Inventor creates this class, as SelneRa.addin names it, and calls
    /// Activate when it loads the add-in and Deactivate when it unloads it.
    /// </summary>
    [Guid("C4960ED5-E441-43AB-B77E-D02D0E9E21C1")]
    public class StandardAddInServer : ApplicationAddInServer
    {
        public void Activate(ApplicationAddInSite addInSiteObject, bool firstTime)
        {
            var application = addInSiteObject.Application;
            InventorHandler.InventorApplication = application;
            ConsoleCapturer.Start();
            NotifyIconService.Enabled = true;
            Service_HistorySave.StartSendingSession();

            // The "B" format puts braces around the class's Guid, e.g.
            // "{C4960ED5-E441-43AB-B77E-D02D0E9E21C1}"; the panel and the buttons all carry this
            // id.
            var clientId = typeof(StandardAddInServer).GUID.ToString("B");
            var panel = application.UserInterfaceManager.Ribbons["Assembly"].RibbonTabs["id_TabTools"]
                .RibbonPanels.Add("SelneRa", "SelneRa.Panel", clientId);
            AddButton(application, panel, clientId, "Отправка документов", "SelneRa.SendDocumentList", () => new WindowSendDocumentList().Show());
            AddButton(application, panel, clientId, "Адрес сервера", "SelneRa.ServerAddress", () => new ServerAddressWindow().Show());
            AddButton(application, panel, clientId, "Консоль", "SelneRa.ConsoleOut", () => new WindowConsoleOut().Show());
        }

        /// <summary>
        /// Each click calls open, which builds a new window, so repeated clicks open more windows.
        /// </summary>
        private static void AddButton(Inventor.Application application, RibbonPanel panel, string clientId, string displayName, string internalName, Action open)
        {
            var button = application.CommandManager.ControlDefinitions.AddButtonDefinition(
                displayName, internalName, CommandTypesEnum.kNonShapeEditCmdType, clientId);
            button.OnExecute += context => open();
            panel.CommandControls.AddButton(button);
        }

        public void Deactivate()
        {
            // Stopping the loop first means no send starts while the other services are being shut
            // down.
            Service_HistorySave.StopSendingSession();
            NotifyIconService.Enabled = false;
            ConsoleCapturer.Stop();
            InventorHandler.InventorApplication = null;
        }
    }
}
