#region Using Directives

using System;
using System.Drawing;
using System.Reflection;
using System.IO;
using ObjectDockSDK;
using ObjectDockSDK.Utils;
using System.Timers;
using System.Windows.Forms;
#endregion

namespace DigitalClockDocklet
{
    /// <summary>
    /// This class is essentially a singleton that wraps most of the 
    /// common functionality used by the docklet instances
    /// </summary>
    public sealed class DigitalClockHelper
    {
        #region Instance Management

        /// <summary>
        /// Hides the public constructor
        /// </summary>
        private DigitalClockHelper() { }

        #endregion

        #region Member Variables

        /// <summary>
        /// A file of this name beside the assembly takes precedence over the embedded resource of
        /// the same name.
        /// </summary>
        private const string DigitImageFile = "digits.png";

        static System.Timers.Timer timer = null;

        static ImageList digits = null;
        static Image transparentImage = null;
        #endregion

        #region Constructor

        /// <summary>
        /// Touching the class first loads the digits and starts the shared timer. If the image
        /// fails here, every later use of the class throws TypeInitializationException.
        /// </summary>
        static DigitalClockHelper()
        {
            digits = Digits;
            timer = Timer;
        }
        #endregion

        #region Public Properties
        /// <summary>
        /// Gets the ImageList that holds the images for the digits 0-9
        /// and the separator.
        /// </summary>
        public static ImageList Digits
        {
            get
            {
                if (digits == null)
                {
                    try
                    {
                        if (File.Exists(Path.Combine(BaseDirectory, DigitImageFile)))
                        {
                            // The copy is kept; the file's own image is released so the file is not held open.
                            using (Image file = Image.FromFile(Path.Combine(BaseDirectory, DigitImageFile)))
                            {
                                Bitmap digitStrip = new Bitmap(file);
                                InitializeImageList(digitStrip);
                            }
                        }
                        else
                        {
                            Bitmap digitStrip = new Bitmap(GetEmbeddedImage(DigitImageFile));
                            InitializeImageList(digitStrip);
                        }
                    }
                    catch { digits = null; throw; }
                }

                return digits;
            }
        }//property: Digits

        /// <summary>
        /// Returns the timer used by all digital clock
        /// that exist on all monitors.
        /// </summary>
        public static System.Timers.Timer Timer
        {
            get
            {
                if (timer == null)
                {
                    // System.Timers.Timer raises Elapsed on thread-pool threads, so MinuteChanged
                    // handlers run off the UI thread.
                    timer = new System.Timers.Timer();
                    timer.Elapsed += new ElapsedEventHandler(timer_Elapsed);
                    // interval just under 1 second
                    timer.Interval = 900;
                    timer.AutoReset = true;

                    // start the timer automatically
                    timer.Start();
                }
                // One timer shared by every docklet instance.
                return timer;
            }
        }
        #endregion

        #region Public Events

        /// <summary>
        /// Arises when a minute change has occured. This will occur on
        /// every minute and the time passed is not contunuous.
        /// </summary>
        public static event EventHandler MinuteChanged;

        #endregion

        #region Public Helper Methods

        public static Image TransparentImage
        {
            get
            {
                if (transparentImage == null)
                {
                    Bitmap b = new Bitmap(8, 8);
                    b.MakeTransparent(b.GetPixel(0, 0));
                    transparentImage = b;
                }
                return transparentImage;
            }
        }

        public static string BaseDirectory
        {
            // Directory of the loaded DLL, not the process working directory.
            get { return Path.GetDirectoryName(typeof(DigitalClockHelper).Assembly.Location); }
        }

        /// <summary>
        /// Use this method to get the embedded images in this assembly
        /// in a more simple and light  weight manner.
        /// </summary>
        /// <param name="name">the filename of the image</param>
        /// <returns>the image</returns>
        public static Image GetEmbeddedImage(string name)
        {
            // The name must match the manifest resource name exactly. GetManifestResourceStream
            // returns null when none matches.
            return Image.FromStream(typeof(DigitalClockHelper).Assembly.GetManifestResourceStream(name));
        }//method: GetEmbeddedImage(string)

        #endregion

        #region Private Helper Methods

        private static void InitializeImageList(Bitmap digitStrip)
        {

            digits = new ImageList();
            // Each cell is half as wide as it is tall. A 40-px-high strip gives 20×40 cells, and
            // the 11 cells (0–9, then the separator at index 10) need a 220-px-wide strip.
            digits.ImageSize = new Size(digitStrip.Height / 2, digitStrip.Height);
            digits.Images.AddStrip(digitStrip);
            // The strip's top-left pixel sets the transparent colour.
            digits.TransparentColor = digitStrip.GetPixel(0, 0); 
        }
        #endregion

        #region Event Handlers

        /// <summary>
        /// Handles timer elapsed events
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void timer_Elapsed(object sender, ElapsedEventArgs e)
        {
            // Fires only on ticks that fall in second 0, which happens once or twice per minute.
            if (DateTime.Now.Second==0)
            {
                if (MinuteChanged != null)
                    MinuteChanged(timer, EventArgs.Empty);

                // run the garbage collector - it doesn't do much unless it's around 1 minute interval
                GC.Collect();
            }//if
        }


        #endregion
    }//class: DigitalClockHelper
}//namespace: DigitalClockDocklet
