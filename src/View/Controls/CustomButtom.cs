using System;
using System.Drawing;
using System.Windows.Forms;

namespace GobFlashUI.View.Controls
{
    /// <summary>
    /// A button drawn as one of four images: disabled, pressed, under the pointer, or at rest.
    /// </summary>
    public class CustomButtom : Button
    {
        private bool m_over;
        private bool m_down;

        public Image UpImage { get; set; }
        public Image DownImage { get; set; }
        public Image OverImage { get; set; }
        public Image DisableImage { get; set; }

        protected override void OnPaint(PaintEventArgs e)
        {
            e.Graphics.Clear(this.Parent != null ? this.Parent.BackColor : this.BackColor);

            Image image = !this.Enabled ? this.DisableImage : (this.m_down ? this.DownImage : (this.m_over ? this.OverImage : this.UpImage));
            if (image != null)
                e.Graphics.DrawImage(image, 0, 0, this.Width, this.Height);
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            this.m_over = true;
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            this.m_over = false;
            base.OnMouseLeave(e);
        }

        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.m_down = true;
            base.OnMouseDown(e);
        }

        protected override void OnMouseUp(MouseEventArgs e)
        {
            this.m_down = false;
            base.OnMouseUp(e);
        }
    }
}
