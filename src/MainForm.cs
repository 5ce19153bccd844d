using System;
using System.Drawing;
using System.Windows.Forms;
using GobFlashUI.Properties;
using GobFlashUI.View.Controls;

namespace GobFlashUI
{
    /// <summary>
    /// The main window. It holds one screen at a time; the screens switch through the show
    /// delegate that each of them is given.
    /// </summary>
    public class MainForm : Form
    {
        private SelectAndReadRadioControl m_SelectAndReadRadioControl;

        public MainForm()
        {
            this.Text = Resources.APPLICATION_NAME;
            this.ClientSize = new Size(556, 382);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            // The first screen's colour, for the screens that take theirs from the form.
            this.BackColor = Color.FromArgb(241, 241, 241);
            this.StartPosition = FormStartPosition.CenterScreen;
            this.Load += new EventHandler(this.MainForm_Load);
            this.FormClosing += new FormClosingEventHandler(this.MainForm_FormClosing);
        }

        private void MainForm_Load(object sender, EventArgs e)
        {
            // Created once the window exists: the screen starts radio detection at once, and
            // detection reports back with Invoke, which needs a window to marshal to.
            this.m_SelectAndReadRadioControl = new SelectAndReadRadioControl(this.ShowControl);
            this.ShowControl(this.m_SelectAndReadRadioControl);
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (this.m_SelectAndReadRadioControl != null)
                this.m_SelectAndReadRadioControl.CloseRadios();
        }

        /// <summary>
        /// A screen stays on the form once shown, so it keeps its window while another screen
        /// is in front.
        /// </summary>
        private void ShowControl(UserControlBase control)
        {
            if (!this.Controls.Contains(control))
                this.Controls.Add(control);

            foreach (Control screen in this.Controls)
                screen.Visible = (screen == control);
        }
    }
}
