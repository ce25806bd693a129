/*
 * Subclasses ToolStripButton without adding members, so it behaves identically.
 */
using System.Windows.Forms;

namespace KMain.KControls
{
    public class KToolStripButton : ToolStripButton
    {
    }
}
