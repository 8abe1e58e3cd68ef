/*
 * Holds the clock's four user settings with their defaults and moves them to and from one group of
 * an ini file. TimeFormat combines the hour and minute specifiers and the separator flag into the
 * custom DateTime format string that the docklet draws as digit images. LabelFormat is used for
 * the caption. Empty strings are stored as the marker "<EMPTY>" and turned back into empty strings
 * on load, so a deliberately empty format survives a save and reload instead of falling back to
 * the default.
 */
#region Using Directives

using System.Drawing;
using ObjectDockSDK;
using ObjectDockSDK.Utils;

#endregion

namespace DigitalClockDocklet
{
    /// <summary>
    /// A utility class that stores user set digital clock settings
    /// </summary>
    public class DigitalClockSettings
    {
        private string hourFormat = "HH";
        private string minuteFormat = "mm";
        private bool includeSeparator = true;
        private string labelFormat = "D";

        #region Public Properties
        public string HourFormat
        {
            get { return hourFormat; }
            set { hourFormat = value; }
        }

        public string MinuteFormat
        {
            get { return minuteFormat; }
            set { minuteFormat = value; }

        }

        public bool IncludeTimeSeparator
        {
            get { return includeSeparator; }
            set { includeSeparator = value; }
        }

        public string LabelFormat
        {
            get { return labelFormat; }
            set { labelFormat = value; }
        }

        public string TimeFormat
        {
            get
            {
                // Examples: hour "", minute "mm", separator on gives "mm "; hour "h", minute "",
                // separator off gives "%h"; hour "HH", minute "mm", separator on gives "HH:mm".
                if (HourFormat == string.Empty && IncludeTimeSeparator)
                    return MinuteFormat + " ";
                else if (!IncludeTimeSeparator && (HourFormat + MinuteFormat).Length == 1)
                    // A lone "H", "h" or "m" would be read as a standard format; "%" keeps it custom.
                    return "%" + HourFormat + MinuteFormat;
                else
                    return HourFormat + (IncludeTimeSeparator ? ":" : "") + MinuteFormat;
            }
        }
        #endregion

        #region Public Methods
        public void LoadSettings(string iniFile, string iniGroup)
		{
			// With no group name nothing is read and the field defaults stay in place.
			if (iniGroup != null && iniGroup != string.Empty)
			{
				IniReader iniReader = new IniReader(iniFile);
                // A missing key yields the default "HH", while a stored "<EMPTY>" is filtered back
                // to an empty hour format.
                hourFormat = this.Filter(iniReader.ReadString(iniGroup, "HourFormat", "HH"));
                minuteFormat = this.Filter(iniReader.ReadString(iniGroup, "MinuteFormat", "mm"));
                includeSeparator = iniReader.ReadBoolean(iniGroup, "IncludeTimeSeparator", true);
                labelFormat = this.Filter(iniReader.ReadString(iniGroup, "LabelFormat", "D"));
            }
        }

		public void SaveSettings(string iniFile, string iniGroup)
		{
            if (iniGroup != null && iniGroup != string.Empty)
			{
				IniReader iniReader = new IniReader(iniFile);
                // always empty this string so that it'll reload our embedded
                // image the next time it is run
                iniReader.Write(iniGroup, "Image", string.Empty);
                // Each string is filtered before writing, so an empty format is written as
                // "<EMPTY>" rather than as a blank value that would read back as the default.
                iniReader.Write(iniGroup, "HourFormat", this.Filter(hourFormat));
                iniReader.Write(iniGroup, "MinuteFormat", this.Filter(minuteFormat));
                iniReader.Write(iniGroup, "IncludeTimeSeparator", includeSeparator);
                iniReader.Write(iniGroup, "LabelFormat", this.Filter(labelFormat));
            }
        }

        // for debugging purposes only
        public override string ToString()
        {
            return string.Format("HourFormat: {0}\nMinuteFormat: {1}\nIncludeTimeSeparator: {2}\nLabelFormat: {3}",
                hourFormat, minuteFormat, includeSeparator, labelFormat);
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// Filters ini writing formats
        /// </summary>
        /// <param name="str">the str to filter</param>
        /// <returns>the filtered string</returns>
        private string Filter(string str)
        { 
            // Swaps the empty string and "<EMPTY>" and passes every other value through, so
            // applying it on save and again on load restores the original value; a format typed
            // literally as "<EMPTY>" therefore comes back empty.
            return (str == string.Empty) ? "<EMPTY>" : (str == "<EMPTY>") ? string.Empty : str; 
        }

        #endregion
    }//class: DigitalClockSettings
}//namespace: DigitalClockDocklet
