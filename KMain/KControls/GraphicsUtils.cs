using System.Windows.Forms;

namespace KMain.KControls
{
    public static class GraphicsUtils
    {
        // Portable: holds layout while a batch of changes is made, then lays out and repaints once.
        public static void SuspendDrawing(Control control, bool suspend)
        {
            if (suspend)
            {
                control.SuspendLayout();
                return;
            }
            control.ResumeLayout(true);
            control.Invalidate(true);
        }
    }
}
