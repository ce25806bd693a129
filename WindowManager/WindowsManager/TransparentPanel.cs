/*
 * A panel whose window is created with one extra extended-style bit, added to the base creation
 * parameters each time they are read.
 */
using System.Windows.Forms;

namespace WindowsManager
{
    /// <summary>
    /// The transparent windows
    /// </summary>
    public class TransparentPanel : Panel
    {
        protected override CreateParams CreateParams
        {
            get
            {
                CreateParams cp = base.CreateParams;
                cp.ExStyle |= 0x00000020;
                return cp;
            }
        }
    }
}
