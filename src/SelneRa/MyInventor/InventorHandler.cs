using Caldetor;
using SelneRa.Form1;
using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace SelneRa.MyInventor
{
    /// <summary>
    /// Holds the Inventor application given at activation and answers what the add-in asks of it.
    /// </summary>
    public static class InventorHandler
    {
        public static Inventor.Application InventorApplication { get; set; }

        /// <summary>
        /// Inventor's main window handle in hex: it tells this Inventor window's session apart.
        /// </summary>
        public static string InventorWindowSessionStringHex => InventorApplication.MainFrameHWND.ToString("X");

        /// <summary>
        /// Each open document's full file name, and whether it is the active one, visible, or open
        /// without a view.
        /// </summary>
        public static List<(string FullFileName, DocOpenStatus Status)> GetOpenDocuments()
        {
            var documents = new List<(string, DocOpenStatus)>();
            foreach (Inventor.Document document in InventorApplication.Documents)
            {
                var status = document == InventorApplication.ActiveDocument ? DocOpenStatus.ACTIVE
                    : document.Views.Count > 0 ? DocOpenStatus.VISIBLE
                    : DocOpenStatus.PASSIVE;
                documents.Add((document.FullFileName, status));
            }
            return documents;
        }

        public static void ShowBalloonTip(int timeout, string tipTitle, string tipText, ToolTipIcon tipIcon, Action callback)
        {
            NotifyIconService.ShowBalloonTip(timeout, tipTitle, tipText, tipIcon, callback);
        }
    }
}
