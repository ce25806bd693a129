/*
 * Edits a dotted four-part address as four borderless three-digit TextBoxes inside one bordered
 * UserControl, and paints the dots between them itself. Only digits can be typed, and values above
 * 255 are cut to 255. Focus jumps to the next box after three digits or a dot, and leaving a box
 * pads it to three digits. A setting flag keeps text assigned by code from counting as an edit.
 * OnLayout and OnPaint use the same width arithmetic, so the painted dots land in the gaps between
 * the boxes.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace KMain.KControls
{
    public class KEditIp : UserControl
    {
        private const int DotWidth = 6;

        private readonly TextBox[] parts = new TextBox[4];
        private bool controlEnable = true;
        private bool markOnEdit;
        private bool textWasChanged;
        private bool setting;

        public KEditIp()
        {
            BorderStyle = BorderStyle.FixedSingle;
            BackColor = SystemColors.Window;
            for (int i = 0; i < 4; i++)
            {
                TextBox t = new TextBox();
                t.BorderStyle = BorderStyle.None;
                t.MaxLength = 3;
                t.TextAlign = HorizontalAlignment.Center;
                t.Tag = i;
                t.KeyPress += new KeyPressEventHandler(part_KeyPress);
                t.TextChanged += new EventHandler(part_TextChanged);
                t.Leave += new EventHandler(part_Leave);
                parts[i] = t;
            }
            Controls.AddRange(parts);
            // This goes through the EditText setter, so the start value does not mark the control
            // as changed.
            EditText = "000.000.000.000";
        }

        public string EditText
        {
            get { return getText(); }
            set
            {
                string[] p = (value ?? "").Split('.');
                setting = true;
                for (int i = 0; i < 4; i++)
                    parts[i].Text = Pad(i < p.Length ? p[i].Trim() : "");
                setting = false;
            }
        }

        public bool ControlEnable
        {
            get { return controlEnable; }
            set
            {
                controlEnable = value;
                foreach (TextBox t in parts)
                    t.Enabled = value;
                Mark();
            }
        }

        public bool MarkOnEdit { get { return markOnEdit; } set { markOnEdit = value; Mark(); } }
        public bool TextWasChanged { get { return textWasChanged; } set { textWasChanged = value; Mark(); } }

        // The address as shown, e.g. "192.168.001.039".
        public string getText()
        {
            return string.Join(".", parts.Select(t => t.Text));
        }

        // The address without leading zeros, e.g. "192.168.1.39".
        public string getIpValue()
        {
            return string.Join(".", parts.Select(t => Value(t.Text).ToString()));
        }

        private static int Value(string s)
        {
            int v;
            // When parsing fails, TryParse leaves v at 0, so empty or non-numeric text counts as
            // 0. The clamp keeps the result in 0..255, so "300" gives 255.
            int.TryParse(s, out v);
            return Math.Max(0, Math.Min(255, v));
        }

        private static string Pad(string s)
        {
            return Value(s).ToString("000");
        }

        private void Mark()
        {
            Color c = !controlEnable ? SystemColors.Control : markOnEdit && textWasChanged ? Color.LightYellow : SystemColors.Window;
            BackColor = c;
            foreach (TextBox t in parts)
                t.BackColor = c;
        }

        private void part_KeyPress(object sender, KeyPressEventArgs e)
        {
            TextBox t = (TextBox)sender;
            int i = (int)t.Tag;
            // a dot moves on, unless the box was just entered with all of it selected (after three digits)
            if ((e.KeyChar == '.' || e.KeyChar == ' ') && i < 3 && t.SelectionLength < t.TextLength)
            {
                parts[i + 1].Focus();
                parts[i + 1].SelectAll();
            }
            // Any key other than a digit or a control key is swallowed, including the dot that
            // moved the focus.
            e.Handled = !char.IsDigit(e.KeyChar) && !char.IsControl(e.KeyChar);
        }

        private void part_TextChanged(object sender, EventArgs e)
        {
            if (setting)
                return;
            TextBox t = (TextBox)sender;
            int i = (int)t.Tag;
            TextWasChanged = true;
            int v;
            // Assigning "255" runs this handler again; that second run sees 255 and leaves the
            // text alone.
            if (int.TryParse(t.Text, out v) && v > 255)
                t.Text = "255";
            // The Focused check limits the jump to typing in this box. The last box, index 3, has
            // nowhere to jump.
            if (t.Text.Length == 3 && t.Focused && i < 3)
            {
                parts[i + 1].Focus();
                parts[i + 1].SelectAll();
            }
        }

        private void part_Leave(object sender, EventArgs e)
        {
            TextBox t = (TextBox)sender;
            // The flag keeps padding alone, such as "7" becoming "007", from counting as an edit.
            setting = true;
            t.Text = Pad(t.Text);
            setting = false;
        }

        protected override void OnLayout(LayoutEventArgs e)
        {
            base.OnLayout(e);
            // The width left after three dot gaps is split four ways. A 150-pixel client gives
            // (150 - 18) / 4 = 33 per box, placed at x 0, 39, 78 and 117.
            int w = (ClientSize.Width - 3 * DotWidth) / 4;
            for (int i = 0; i < 4; i++)
                parts[i].SetBounds(i * (w + DotWidth), (ClientSize.Height - parts[i].Height) / 2, w, parts[i].Height);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            int w = (ClientSize.Width - 3 * DotWidth) / 4;
            for (int i = 1; i < 4; i++)
                TextRenderer.DrawText(e.Graphics, ".", Font, new Rectangle(i * (w + DotWidth) - DotWidth, 0, DotWidth, ClientSize.Height),
                    ForeColor, TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter | TextFormatFlags.NoPadding);
        }
    }
}
