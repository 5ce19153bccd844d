using System.Windows.Forms;

namespace GobFlashUI.View.Controls
{
    /// <summary>
    /// Base of the screens. A screen is shown through the show delegate of the main form, and
    /// its parent is the screen that BackControl returns to.
    /// </summary>
    public class UserControlBase : UserControl
    {
        public delegate void showcontrol_d(UserControlBase control);

        private showcontrol_d m_show;
        private UserControlBase m_parent;

        protected DebugTrace debugger = new DebugTrace();

        public UserControlBase(showcontrol_d show, UserControlBase parent)
        {
            this.m_show = show;
            this.m_parent = parent;
        }

        public void ShowControl()
        {
            if (this.m_show != null)
                this.m_show(this);
        }

        public void BackControl()
        {
            if (this.m_parent != null)
            {
                this.m_parent.ShowControl();
                this.m_parent.OnBackControl();
            }
        }

        /// <summary>
        /// Called when a child screen returns to this one.
        /// </summary>
        public virtual void OnBackControl()
        {
        }
    }
}
