/*
 * Keeps a single static tray icon that exists only while Enabled is true: turning it on creates
 * the icon and turning it off disposes it. ShowBalloonTip shows a balloon on that icon and stores
 * a callback that runs when the user clicks the balloon, so Enabled must be set to true before any
 * tip is shown.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SelneRa.Form1
{
    class NotifyIconService
    {
        #region Свойства _______________________________________________

        private static Action lastCallback;
        private static System.Windows.Forms.NotifyIcon notifyIcon;

        static private bool _enabled = false;
        static public bool Enabled
        {
            get
            {
                return _enabled;
            }
            set
            {
                // Setting the same value again does nothing, so enabling twice never creates a
                // second icon and disabling twice never disposes twice.
                if (_enabled == value) 
                    return; 
                _enabled = value;
                if (_enabled)
                {
                    notifyIcon = new System.Windows.Forms.NotifyIcon()
                    {
                        Visible = true,
                        Icon = System.Drawing.SystemIcons.Information,
                        BalloonTipTitle = "Inventor Add-in",
                        BalloonTipText = "Add-in успешно загружен!"
                    };
                    // The handler reads lastCallback at click time, so it runs whichever callback
                    // the latest ShowBalloonTip call stored, or nothing if that call passed null.
                    notifyIcon.BalloonTipClicked += (sender, e) => lastCallback?.Invoke();
                }
                else
                {
                    notifyIcon?.Dispose();
                    notifyIcon = null;
                }

            }
        }

        #endregion _____________________________________________________ 

        public static void ShowBalloonTip(
            int timeout,
            string tipTitle,
            string tipText,
            ToolTipIcon tipIcon,
            Action callback = null)

        {
            // This throws while Enabled is false, because the icon then has been disposed or never
            // created.
            if (notifyIcon == null)
                throw new Exception("notifyIcon is null");
            // Only the most recent callback is kept and called on a click of the balloon; showing a
            // new tip replaces the previous one.
            lastCallback = callback;
            notifyIcon.ShowBalloonTip(timeout, tipTitle, tipText, tipIcon);
        }
    }
}
