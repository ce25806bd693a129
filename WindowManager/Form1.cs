/*
 * Shows the designer-built layout of zoom, size, window and layer controls.
 */
using System.Windows.Forms;

namespace WindowManager
{
    public partial class Form1 : Form
    {
        public Form1()
        {
            InitializeComponent();
        }
    }
}
