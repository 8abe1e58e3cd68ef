// Stand-in for the ObjectDock program's functions that a docklet calls, keyed by the handle of the
// docklet's window. ObjectDock itself can't be had here.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObjectDock
{
    public static class DockFunctions
    {
        public static void SetImage(IntPtr hwnd, Image image)
        {
            OnWindow(hwnd, window => window.Image = image);
        }

        public static void SetOverlay(IntPtr hwnd, Image overlay)
        {
            OnWindow(hwnd, window => window.Overlay = overlay);
        }

        public static void SetLabel(IntPtr hwnd, string label)
        {
            OnWindow(hwnd, window => window.Label = label);
        }

        public static void LockMouseEffect(IntPtr hwnd, bool locked)
        {
            OnWindow(hwnd, window => window.MouseEffectLocked = locked);
        }

        /// <summary>Pops the menu up at a point of the docklet's image, over its window.</summary>
        public static void ShowContextMenu(IntPtr hwnd, ContextMenu menu, Point point)
        {
            OnWindow(hwnd, window => menu.Show(window, point + (Size)window.ImageBounds.Location));
        }

        /// <summary>Runs the call on the window's thread. A call for a window that is gone does nothing.</summary>
        static void OnWindow(IntPtr hwnd, Action<DockletWindow> call)
        {
            DockletWindow window = Control.FromHandle(hwnd) as DockletWindow;
            if (window == null)
                return;
            if (!window.InvokeRequired)
                call(window);
            else
            {
                try { window.BeginInvoke(call, window); }
                catch (InvalidOperationException) { }   // closed meanwhile
            }
        }
    }
}
