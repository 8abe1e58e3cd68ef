// Stand-in for the window that stands for one docklet on the ObjectDock dock: it shows the
// docklet's base image, the overlay drawn over it, and the label below.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObjectDock
{
    public class DockletWindow : Form
    {
        Image image;
        Image overlay;
        string label;

        /// <summary>Raised for each message the window has processed.</summary>
        public event Action<Message> MessageProcessed;

        public DockletWindow()
        {
            ClientSize = new Size(240, 110);
            DoubleBuffered = true;
        }

        /// <summary>Where the docklet's image is drawn in the window.</summary>
        public Rectangle ImageBounds
        {
            get { return new Rectangle(20, 4, 200, 80); }
        }

        public Image Image
        {
            get { return image; }
            set { image = value; Invalidate(); }
        }

        public Image Overlay
        {
            get { return overlay; }
            set { overlay = value; Invalidate(); }
        }

        public string Label
        {
            get { return label; }
            set { label = value; Invalidate(); }
        }

        public bool MouseEffectLocked { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            if (image != null)
                e.Graphics.DrawImage(image, ImageBounds);
            if (overlay != null)
                e.Graphics.DrawImage(overlay, ImageBounds);
            TextRenderer.DrawText(e.Graphics, label, Font, new Rectangle(0, ImageBounds.Bottom, ClientSize.Width, 22), ForeColor);
        }

        // As on Windows, a window disabled by a modal dialog takes no clicks; Mono delivers them anyway.
        protected override void OnMouseClick(MouseEventArgs e)
        {
            if (Enabled)
                base.OnMouseClick(e);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            if (Enabled)
                base.OnMouseDoubleClick(e);
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            if (MessageProcessed != null)
                MessageProcessed(m);
        }
    }
}
