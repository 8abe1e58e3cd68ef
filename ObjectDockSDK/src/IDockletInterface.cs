using System;
using System.Drawing;

namespace ObjectDockSDK
{
    /// <summary>
    /// What the dock calls on a .NET docklet, from the window that stands for the docklet on the dock.
    /// </summary>
    public interface IDockletInterface
    {
        void OnGetInformation(out string name, out string author, out int version, out string notes);
        void OnCreate(DOCKLET_STATIC_DATA data, string iniFile, string iniGroup);
        void OnSave(string iniFile, string iniGroup, bool isForExport);
        string[] OnExportFiles();
        bool OnDoubleClick(ref Point ptCursor, ref Size sizeDocklet);
        bool OnRightButtonClick(ref Point ptCursor, ref Size sizeDocklet);
        void OnProcessMessage(IntPtr hwnd, uint uMsg, IntPtr wParam, IntPtr lParam);
        void OnDestroy();
        bool OnConfigure();
        bool OnLeftButtonClick(ref Point ptCursor, ref Size sizeDocklet);
        bool OnLeftButtonHeld(ref Point ptCursor, ref Size sizeDocklet);
        bool OnAcceptDropFiles();
        void OnDropFiles(IntPtr hDrop);
    }
}
