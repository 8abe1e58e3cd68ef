using System.Drawing;
using System.Windows.Forms;
using ObjectDock;

namespace ObjectDockSDK
{
    /// <summary>
    /// One docklet on the dock. Each member reaches the dock through its functions for the
    /// docklet's window handle.
    /// </summary>
    public class Docklet
    {
        readonly DOCKLET_STATIC_DATA data;

        public Docklet(DOCKLET_STATIC_DATA data)
        {
            this.data = data;
        }

        /// <summary>The docklet's base image.</summary>
        public Image Image
        {
            set { DockFunctions.SetImage(data.hwndDocklet, value); }
        }

        /// <summary>The image drawn over the base image.</summary>
        public Image Overlay
        {
            set { DockFunctions.SetOverlay(data.hwndDocklet, value); }
        }

        /// <summary>The docklet's caption.</summary>
        public string Label
        {
            set { DockFunctions.SetLabel(data.hwndDocklet, value); }
        }

        public ContextMenu ContextMenu { get; set; }

        public void LockMouseEffect(bool locked)
        {
            DockFunctions.LockMouseEffect(data.hwndDocklet, locked);
        }

        /// <summary>Pops ContextMenu up at a point of the docklet's image.</summary>
        public void ShowContextMenu(Point point)
        {
            DockFunctions.ShowContextMenu(data.hwndDocklet, ContextMenu, point);
        }
    }
}
