/*
 * Keeps one picture box centred inside a panel, sized exactly to its current image. SetImage loads
 * the chosen GIF from the assembly's embedded resources, sizes the box to it and recentres it.
 * Resizing the panel, or making it visible, recentres the box with the same arithmetic.
 */
#region Using

using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

#endregion //Using

namespace EvriFen
{
    public class TzCenteredPictureBox : Panel
    {
        private PictureBox m_pictureBox;

        public TzCenteredPictureBox()
        {
            m_pictureBox = new PictureBox();
            this.Controls.Add(m_pictureBox);
            SetImage(TzPictureKind.Static);
        }

        private void CheckPosition()
        {
            // Integer halves: a 174x45 panel holding a 100x30 image gives (87-50, 22-15) = (37,
            // 7); an image larger than the panel gets negative offsets and is clipped evenly on
            // both sides.
            int sx = (this.Width / 2) - (m_pictureBox.Width / 2);
            int sy = (this.Height / 2) - (m_pictureBox.Height / 2);
            m_pictureBox.Location = new Point(sx, sy);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            CheckPosition();
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);
            // Recentres on showing, because the size may have changed while the panel was hidden.
            if (this.Visible)
                CheckPosition();
        }

        public void SetImage(TzPictureKind kind)
        {
            Image img = null;
            switch (kind)
            {
                // None and any unlisted kind both leave img null, which gives an empty, zero-size
                // box.
                case TzPictureKind.None:
                    img = null;
                    break;
                case TzPictureKind.Static:
                    {
                        // The name must match an embedded resource exactly. A missing one yields a
                        // null stream, and the Bitmap constructor then throws. The stream is left
                        // open, as GDI+ needs for images built from streams.
                        Stream imgStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("EvriFen.Resources.obbenixUpdateStatic.gif");
                        img = new Bitmap(imgStream);
                        break;
                    }
                case TzPictureKind.Update:
                    {
                        Stream imgStream = Assembly.GetExecutingAssembly().GetManifestResourceStream("EvriFen.Resources.topalupdateproc.gif");
                        img = new Bitmap(imgStream);
                        break;
                    }
                default:
                    break;
            }
            m_pictureBox.Image = img;
            // Size.Empty for no image keeps CheckPosition valid, placing a zero-size box at the
            // centre.
            m_pictureBox.Size = img != null ? img.Size : Size.Empty;
            CheckPosition();
        }
    }
}
