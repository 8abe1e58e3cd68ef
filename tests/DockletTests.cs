/*
 * Tests the digital clock docklet against the dock's window functions and the host program. Each
 * test builds a window, hands its handle to OnCreate through DOCKLET_STATIC_DATA, and checks what
 * the docklet drew by reading back the window's Label and Overlay. Settings come from temporary
 * INI files. Menu and dialog tests queue their clicks with BeginInvoke before the blocking call,
 * so the clicks run inside the modal loop that call starts.
 */
using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using DigitalClockDocklet;
using ObjectDock;
using ObjectDockSDK;
using ObjectDockSDK.Registration;
using ObjectDockSDK.Utils;
using Xunit;

public class DockletTests
{
    /// <summary>
    /// The overlay width counts the characters drawn: five cells give 5 × 20 = 100 pixels.
    /// </summary>
    const int CellWidth = 20;   // digits.png is 40 pixels high

    /// <summary>A docklet window that takes a message as if the system had sent it.</summary>
    class TestWindow : DockletWindow
    {
        public void Send(int msg)
        {
            // Calling WndProc directly raises MessageProcessed as a real message would, without
            // the system queue.
            Message m = Message.Create(Handle, msg, IntPtr.Zero, IntPtr.Zero);
            WndProc(ref m);
        }
    }

    static TestWindow Create(IDockletInterface clock, string iniFile, string iniGroup)
    {
        TestWindow window = new TestWindow();
        DOCKLET_STATIC_DATA data = new DOCKLET_STATIC_DATA();
        // Reading Handle creates the window, so DockFunctions can find it with Control.FromHandle
        // when the docklet draws.
        data.hwndDocklet = window.Handle;
        clock.OnCreate(data, iniFile, iniGroup);
        return window;
    }

    static string IniFile(string text)
    {
        // Each call makes a fresh file, so one test's saved settings never reach another.
        string file = Path.GetTempFileName();
        File.WriteAllText(file, text);
        return file;
    }

    [Fact]
    public void CreateDrawsTimeAndDate()
    {
        DockletWindow window = Create(new DigitalClock(), IniFile(""), "Clock");
        Assert.Equal(DateTime.Now.ToString("D"), window.Label);
        Assert.Equal(5 * CellWidth, window.Overlay.Width);

        window = Create(new DigitalClock(), IniFile("[Clock]\nHourFormat=<EMPTY>\n"), "Clock");
        // With the hour format emptied, three cells remain: 3 × 20 = 60 pixels.
        Assert.Equal(3 * CellWidth, window.Overlay.Width);

        // An hour alone is still an hour, not a standard format.
        window = Create(new DigitalClock(), IniFile("[Clock]\nHourFormat=H\nMinuteFormat=<EMPTY>\nIncludeTimeSeparator=False\n"), "Clock");
        // "%H" formats the hour alone, because a bare "H" would be read as a standard format. At 9
        // o'clock that is "9", one cell of 20 pixels; at 14 it is two cells, 40 pixels.
        Assert.Equal(DateTime.Now.ToString("%H").Length * CellWidth, window.Overlay.Width);
    }

    [Fact]
    public void SaveThenCreateReadsBack()
    {
        // The section and key are in lower case and padded around "=", so the settings are read
        // only because the match is case-insensitive and trimmed.
        string file = IniFile("[Other]\nKey = kept\n\n[clock]\nhourformat = <EMPTY>\nLabelFormat=yyyy\nIncludeTimeSeparator=False\n");
        DigitalClock clock = new DigitalClock();
        Create(clock, file, "Clock");
        clock.OnSave(file, "Saved", false);

        DockletWindow window = Create(new DigitalClock(), file, "Saved");
        Assert.Equal(DateTime.Now.ToString("yyyy"), window.Label);
        // The hour is emptied and the separator is off, so two cells remain: 40 pixels.
        Assert.Equal(2 * CellWidth, window.Overlay.Width);
        IniReader ini = new IniReader(file);
        // An emptied format is saved as the <EMPTY> marker, not as a blank value.
        Assert.Equal("<EMPTY>", ini.ReadString("Saved", "HourFormat", null));
        // A null default tells a key saved with an empty value apart from a missing key.
        Assert.Equal("", ini.ReadString("Saved", "Image", null));
        // Saving under a new group keeps the lines of every other section.
        Assert.Equal("kept", ini.ReadString("Other", "Key", null));
    }

    [Fact]
    public void NewMinuteAndTimeChangeRedraw()
    {
        DigitalClock clock = new DigitalClock();
        DockletWindow window = Create(clock, IniFile(""), "Clock");
        window.Label = "stale";
        clock.OnProcessMessage(window.Handle, 0x000F, IntPtr.Zero, IntPtr.Zero);
        Assert.Equal("stale", window.Label);
        clock.OnProcessMessage(window.Handle, 0x001E, IntPtr.Zero, IntPtr.Zero);
        Assert.Equal(DateTime.Now.ToString("D"), window.Label);

        // The shared timer redraws every clock when the next minute begins, but not a destroyed one.
        DigitalClock destroyed = new DigitalClock();
        DockletWindow gone = Create(destroyed, IniFile(""), "Clock");
        destroyed.OnDestroy();
        gone.Label = "stale";
        window.Label = "stale";
        // The 65 seconds cover a whole minute, plus some margin for the timer.
        DateTime deadline = DateTime.Now.AddSeconds(65);
        while (window.Label == "stale" && DateTime.Now < deadline)
        {
            Application.DoEvents();
            System.Threading.Thread.Sleep(100);
        }
        // A final pass runs any draw calls still queued by BeginInvoke, so the destroyed clock's
        // window is checked after them.
        Application.DoEvents();
        Assert.Equal(DateTime.Now.ToString("D"), window.Label);
        Assert.Equal("stale", gone.Label);
    }

    [Fact]
    public void RightClickLocksMouseEffectWhileMenuIsShownAndUpdateNowRedraws()
    {
        DigitalClock clock = new DigitalClock();
        TestWindow window = Create(clock, IniFile(""), "Clock");
        window.Show();
        window.Label = "stale";
        Point point = new Point(10, 10);
        Size size = window.ImageBounds.Size;
        bool lockedWhileShown = false;
        // While the menu is up, a click on its third item, Update Now.
        Action pickUpdateNow = delegate
        {
            lockedWhileShown = window.MouseEffectLocked;
            // The menu opens at the click point plus the image's offset, and 50 pixels down places
            // the cursor on the third item.
            Cursor.Position = window.PointToScreen(point + (Size)window.ImageBounds.Location + new Size(20, 50));
            window.Send(0x0201);
            window.Send(0x0202);
        };
        // OnRightButtonClick blocks while the menu is up, so the queued click can only run inside
        // the menu's loop.
        window.BeginInvoke(pickUpdateNow);   // runs in the menu's own message loop

        Assert.True(clock.OnRightButtonClick(ref point, ref size));
        Assert.True(lockedWhileShown);
        Assert.False(window.MouseEffectLocked);
        Assert.Equal(DateTime.Now.ToString("D"), window.Label);
    }

    [Fact]
    public void ConfigureFromTheMenuAppliesWhatIsTyped()
    {
        DigitalClock clock = new DigitalClock();
        TestWindow window = Create(clock, IniFile(""), "Clock");
        window.Show();
        Point point = new Point(10, 10);
        Size size = window.ImageBounds.Size;
        // In the dialog, open on the docklet's thread, a label format DateTime can't use, then OK.
        Action typeAndAccept = delegate
        {
            // Only a visible dialog counts, and the delegate does nothing if none is open.
            Configure dialog = Application.OpenForms.OfType<Configure>().FirstOrDefault(form => form.Visible);
            if (dialog == null)
                return;
            dialog.Controls.Find("txtLabelFormat", true)[0].Text = "x";
            dialog.AcceptButton.PerformClick();
        };
        // While the menu is up, a click on its second item, Configure.
        Action pickConfigure = delegate
        {
            // Queued before the menu click, so it runs once Configure has opened its dialog's
            // loop.
            window.BeginInvoke(typeAndAccept);   // runs in the dialog's own message loop
            Cursor.Position = window.PointToScreen(point + (Size)window.ImageBounds.Location + new Size(20, 30));
            window.Send(0x0201);
            window.Send(0x0202);
        };
        window.BeginInvoke(pickConfigure);

        clock.OnRightButtonClick(ref point, ref size);
        // The label then shows the typed text as it is.
        Assert.Equal("x", window.Label);
    }

    [Fact]
    public void ConfigureGivesBackWhatItWasGiven()
    {
        DigitalClockSettings given = new DigitalClockSettings();
        given.HourFormat = "h";
        given.MinuteFormat = "";
        given.IncludeTimeSeparator = false;
        given.LabelFormat = "t";
        Configure dialog = new Configure();
        dialog.SetSettings(given);
        DigitalClockSettings taken = new DigitalClockSettings();
        dialog.GetSettings(taken);
        Assert.Equal(given.ToString(), taken.ToString());
    }

    [Fact]
    public void GetInformationReportsTheAssembly()
    {
        string name, author, notes;
        int version;
        new DigitalClock().OnGetInformation(out name, out author, out version, out notes);
        Assert.Equal("Digital Clock", name);
        // AssemblyData gives major × 100 + minor, so assembly version 1.0 reports 100.
        Assert.Equal(100, version);
    }

    [Fact]
    public void ExportedFilesExist()
    {
        string folder = Path.GetDirectoryName(typeof(DigitalClock).Assembly.Location);
        foreach (string file in new DigitalClock().OnExportFiles())
            Assert.True(File.Exists(Path.Combine(folder, file)), file);
    }

    [Fact]
    public void RegisterDllFailsForAMissingFile()
    {
        Assert.False(new Register().RegisterDll(Path.Combine(Path.GetTempPath(), "missing.dll")));
    }

    [Fact]
    public void StartLoadsAndCreatesTheDocklet()
    {
        string folder = Path.GetDirectoryName(typeof(DigitalClock).Assembly.Location);
        // Load reads docklet.ini from the test's output folder and creates the class whose GUID
        // that file names.
        IDockletInterface docklet = DockletHost.Program.Load(folder);
        DockletWindow window = DockletHost.Program.Open(docklet, IniFile(""), "Docklet");
        Assert.IsType<DigitalClock>(docklet);
        Assert.Equal(DateTime.Now.ToString("D"), window.Label);
    }
}
