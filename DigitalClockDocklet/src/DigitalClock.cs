#region Using Directives

using System;
using System.Drawing;
using System.Windows.Forms;
using ObjectDockSDK;
using ObjectDockSDK.Utils;
using System.Diagnostics;
#endregion

namespace DigitalClockDocklet
{
	/// <summary>
	/// GuidAttribute fixes this type's COM class identity, so it must stay constant.
	/// </summary>
	[System.Runtime.InteropServices.GuidAttribute("73571171-AF7E-46a4-804D-5299C08379F4")]	
    public class DigitalClock : IDockletInterface
	{
		#region Member Variables

        /// <summary>
        /// Windows WM_TIMECHANGE, sent when the system clock is set.
        /// </summary>
        const uint MSGID_SYSTEMTIMECHANGED = 0x001E;

        Docklet docklet;
        /// <summary>
        /// One dialog per docklet, reused on every open. The Visible check in OnMenuConfigure keeps
        /// a second copy from opening.
        /// </summary>
        readonly Configure configDialog = new Configure();
        readonly DigitalClockSettings clockSettings = new DigitalClockSettings();
		/// <summary>
		/// Last rendered digit string. The overlay is rebuilt only when the new string differs.
		/// </summary>
		string lastTime;
		#endregion

		#region IDockletInterface Implementation
		
		public void OnGetInformation(out string name, out string author, out int version, out string notes)
		{
			name = null;
			author = null;
			version = 0;
			notes = null;
			AssemblyData.GetInformation(ref name, ref author, ref version, ref notes);
		}

		public void OnCreate(DOCKLET_STATIC_DATA data, string iniFile, string iniGroup)
		{
            docklet = new Docklet(data);
            // Transparent base image, so only the digit overlay is visible.
            docklet.Image = DigitalClockHelper.TransparentImage;

            // Settings must load before Update, which reads TimeFormat and LabelFormat.
            clockSettings.LoadSettings(iniFile, iniGroup);

            // subscribe to time changed events
			DigitalClockHelper.MinuteChanged += new EventHandler(OnUpdateNow);
            // Draws at once instead of waiting up to a minute for the first MinuteChanged.
            Update();

			ContextMenu cm = new ContextMenu();
			cm.MenuItems.Add(new MenuItem("Adjust Date/Time", new EventHandler(AdjustDateTime)));
			cm.MenuItems.Add(new MenuItem("Configure", new EventHandler(OnMenuConfigure)));
			cm.MenuItems.Add(new MenuItem("Update Now", new EventHandler(OnUpdateNow)));
			docklet.ContextMenu = cm;
		}

		public void OnSave(string iniFile, string iniGroup, bool isForExport)
		{
            clockSettings.SaveSettings(iniFile, iniGroup);
		}
		
		public string[] OnExportFiles()
		{
			return new string[] {"DigitalClock.dll", "docklet.ini"};
		}

		public bool OnDoubleClick(ref Point ptCursor, ref Size sizeDocklet)
		{
			AdjustDateTime(null, EventArgs.Empty);
			return false;
		}

		public bool OnRightButtonClick(ref Point ptCursor, ref Size sizeDocklet)
		{
			// The dock's mouse effect stays locked while the context menu is shown and is released
			// afterwards.
			docklet.LockMouseEffect(true);
			docklet.ShowContextMenu(ptCursor);
			docklet.LockMouseEffect(false);
			return true;
		}

		public void OnProcessMessage(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam)
		{
			if (uMsg == MSGID_SYSTEMTIMECHANGED)
			{
                // Redraws immediately after a clock change instead of at the next minute boundary.
                OnUpdateNow(null, EventArgs.Empty);
			}
		}
		
		public void OnDestroy()
		{
            // The shared timer would otherwise keep this docklet alive and redrawing after it is gone.
            DigitalClockHelper.MinuteChanged -= new EventHandler(OnUpdateNow);
            configDialog.Dispose();
		}

		public bool OnConfigure()
		{
			return false;
		}

		public bool OnLeftButtonClick(ref Point ptCursor, ref Size sizeDocklet)
		{

			return false;
		}

		public bool OnLeftButtonHeld(ref Point ptCursor, ref Size sizeDocklet)
		{
			return false;
		}

		public bool OnAcceptDropFiles()
		{
			return false;
		}

		public void OnDropFiles(System.IntPtr hDrop)
		{

		}

		#endregion

		#region Event Handlers

		private void OnMenuConfigure(object sender, EventArgs e)
		{
            // Shown on the docklet's own thread, the one the dialog belongs to.
            if (!configDialog.Visible)
                ShowConfig();
		}

		private void OnUpdateNow(object sender, EventArgs e)
		{
            Update();
		}

		#endregion

		#region Private Methods

        /// <summary>
        /// Displays the configuration dialog and updates the image accordingly.
        /// </summary>
        private void ShowConfig()
        {
            configDialog.SetSettings(clockSettings);
            if (configDialog.ShowDialog() == DialogResult.OK)
            {
                configDialog.GetSettings(clockSettings);

                Update();
            }//if
        }//method: ShowConfig()

        /// <summary>
        /// Updates the time and repaints it.
        /// </summary>
        private void Update()
        {
            // The timer calls this on pool threads while the docklet's thread may call it too.
            lock (clockSettings)
            {
                // The caption is set on every call, even when the digits are unchanged. A format that
                // DateTime cannot use is shown as typed.
                try
                {
                    docklet.Label = DateTime.Now.ToString(clockSettings.LabelFormat);
                }
                catch (FormatException)
                {
                    docklet.Label = clockSettings.LabelFormat;
                }
                // With HH, mm and the separator on, 14:05 gives "14:05".
                string time = DateTime.Now.ToString(clockSettings.TimeFormat);

                if (lastTime != time)
                {
                    lastTime = time;
                    // repaint the overlaid image to display the current time 
                    Bitmap b = new Bitmap(DigitalClockHelper.Digits.ImageSize.Width * time.Length, DigitalClockHelper.Digits.ImageSize.Height);
                    using (Graphics g = Graphics.FromImage(b))
                    {
                        int x = 0;
                        for (int i = 0; i < time.Length; i++)
                        {
                            // ':' maps to image 10, the separator. Other characters map by their
                            // offset from '0'. A space gives -16 and a letter gives more than 10, so
                            // both are skipped, but x still advances and leaves a blank cell.
                            int j =  time[i] == ':' ? 10 : time[i] - '0';
                            if (j >= 0 && j <= 10)
                                g.DrawImage(DigitalClockHelper.Digits.Images[j], x, 0);
                            x += DigitalClockHelper.Digits.ImageSize.Width;
                        }//for
                    }

                    docklet.Overlay = b;
                }
            }
        }//method: Update();

        /// <summary>
        /// Changes System's date time
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AdjustDateTime(object sender, EventArgs e)
        {
            // Opens the Control Panel Date and Time applet.
            Process.Start("control", "timedate.cpl");
        }
		#endregion
	}//class: DigitalClock

}//namespace: DigitalClockDocklet
