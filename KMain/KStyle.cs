/*
 * Holds one shared constant: an opaque blue, RGB 0, 94, 168.
 */
using System.Drawing;

namespace KMain
{
    public static class KStyle
    {
        public static readonly Color K_TITLE_BACK_COLOR = Color.FromArgb(0, 94, 168);
    }
}
