/*
 * Builds a 320 by 130 message window from a string. isError picks the title and system icon, a
 * white label shows the message, and an OK button sets DialogResult to OK and closes the window.
 */
using System.Drawing;
using System.Windows.Forms;
using KMain.KControls;

namespace KMain
{
    public class ErrorDialog : KDialog
    {
        public ErrorDialog(string message, bool isError)
        {
            Label label = new Label();
            KButton okButton = new KButton();

            Text = isError ? "Error" : "Message";
            Icon = isError ? SystemIcons.Error : SystemIcons.Information;
            ClientSize = new Size(320, 130);

            // The label spans y 36 to 90, which leaves room for the button at y 98.
            label.SetBounds(12, 36, 296, 54);
            label.BackColor = Color.White;
            label.TextAlign = ContentAlignment.MiddleLeft;
            label.Text = message;

            okButton.SetBounds(233, 98, 75, 23);
            okButton.ButtonText = "OK";
            okButton.Click += delegate { DialogResult = DialogResult.OK; Close(); };

            Controls.Add(label);
            Controls.Add(okButton);
        }
    }
}
