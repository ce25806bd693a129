/*
 * Wraps one TextBox in a UserControl and tracks whether the user has edited it. Typing sets
 * TextWasChanged, but text assigned through EditText does not count, because the setting flag
 * makes the TextChanged handler ignore it. With MarkOnEdit on, an edited box turns light yellow.
 * NumericOnly drops typed characters other than digits and control keys.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace KMain.KControls
{
    public class KEdit : UserControl
    {
        private readonly TextBox box = new TextBox();
        private bool markOnEdit;
        private bool textWasChanged;
        /// <summary>
        /// True only while EditText assigns the text, so box_TextChanged can tell a change made by
        /// code from one typed by the user.
        /// </summary>
        private bool setting;

        public KEdit()
        {
            box.Dock = DockStyle.Fill;
            box.TextChanged += new EventHandler(box_TextChanged);
            box.KeyPress += new KeyPressEventHandler(box_KeyPress);
            Controls.Add(box);
        }

        public string EditText
        {
            get { return box.Text; }
            set
            {
                setting = true;
                box.Text = value;
                setting = false;
            }
        }

        public bool ControlEnable { get { return box.Enabled; } set { box.Enabled = value; } }
        public bool MarkOnEdit { get { return markOnEdit; } set { markOnEdit = value; Mark(); } }
        public int MaxLength { get { return box.MaxLength; } set { box.MaxLength = value; } }
        public bool MultiLine { get { return box.Multiline; } set { box.Multiline = value; } }
        public bool NumericOnly { get; set; }
        public HorizontalAlignment TextAligemet { get { return box.TextAlign; } set { box.TextAlign = value; } }
        public bool TextWasChanged { get { return textWasChanged; } set { textWasChanged = value; Mark(); } }

        private void Mark()
        {
            box.BackColor = markOnEdit && textWasChanged ? Color.LightYellow : SystemColors.Window;
        }

        private void box_TextChanged(object sender, EventArgs e)
        {
            if (!setting)
                TextWasChanged = true;
        }

        private void box_KeyPress(object sender, KeyPressEventArgs e)
        {
            // Control characters such as Backspace still pass, so digits can be erased. Pasted
            // text does not go through KeyPress and is not filtered.
            if (NumericOnly && !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar))
                e.Handled = true;
        }
    }
}
