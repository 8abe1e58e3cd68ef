using System;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using ObjectDock;
using ObjectDockSDK;
using ObjectDockSDK.Registration;
using ObjectDockSDK.Utils;

namespace DockletHost
{
    /// <summary>
    /// Does the dock's part for one .NET docklet: registers and creates it, and runs it in a
    /// stand-in docklet window until that window is closed.
    /// </summary>
    public static class Program
    {
        [STAThread]
        static void Main(string[] args)
        {
            if (args.Length == 0)
            {
                Console.Error.WriteLine("usage: DockletHost.exe <docklet folder> [settings ini [group]]");
                Environment.Exit(1);
            }
            string iniFile = Path.GetFullPath(args.Length > 1 ? args[1] : "DockletHost.ini");
            string iniGroup = args.Length > 2 ? args[2] : "Docklet";

            IDockletInterface docklet = Load(args[0]);
            string name, author, notes;
            int version;
            docklet.OnGetInformation(out name, out author, out version, out notes);
            Console.WriteLine("{0} by {1}, version {2}: {3}", name, author, version, notes);

            DockletWindow window = Open(docklet, iniFile, iniGroup);
            window.Text = name;
            Application.Run(window);
        }

        /// <summary>
        /// Reads docklet.ini in the folder, registers the DLL it names and creates the class of its GUID.
        /// </summary>
        public static IDockletInterface Load(string folder)
        {
            IniReader ini = new IniReader(Path.Combine(folder, "docklet.ini"));
            string dll = Path.GetFullPath(Path.Combine(folder, ini.ReadString("Docklet", "Dll", "")));
            Guid guid = new Guid(ini.ReadString("Docklet", "Guid", ""));

            Console.WriteLine("RegisterDll: {0}", new Register().RegisterDll(dll));
            Type type = Assembly.LoadFrom(dll).GetTypes().First(t => t.GUID == guid);
            return (IDockletInterface)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Creates the docklet on a new docklet window and hands it the window's clicks and messages;
        /// closing the window saves and destroys the docklet.
        /// </summary>
        public static DockletWindow Open(IDockletInterface docklet, string iniFile, string iniGroup)
        {
            DockletWindow window = new DockletWindow();
            DOCKLET_STATIC_DATA data = new DOCKLET_STATIC_DATA();
            data.hwndDocklet = window.Handle;
            docklet.OnCreate(data, iniFile, iniGroup);

            window.MouseClick += delegate(object sender, MouseEventArgs e)
            {
                Point point = e.Location - (Size)window.ImageBounds.Location;
                Size size = window.ImageBounds.Size;
                if (e.Button == MouseButtons.Left)
                    docklet.OnLeftButtonClick(ref point, ref size);
                else if (e.Button == MouseButtons.Right)
                    docklet.OnRightButtonClick(ref point, ref size);
            };
            window.MouseDoubleClick += delegate(object sender, MouseEventArgs e)
            {
                Point point = e.Location - (Size)window.ImageBounds.Location;
                Size size = window.ImageBounds.Size;
                docklet.OnDoubleClick(ref point, ref size);
            };
            window.MessageProcessed += m => docklet.OnProcessMessage(m.HWnd, (uint)m.Msg, m.WParam, m.LParam);
            window.FormClosed += delegate
            {
                docklet.OnSave(iniFile, iniGroup, false);
                docklet.OnDestroy();
            };
            return window;
        }
    }
}
