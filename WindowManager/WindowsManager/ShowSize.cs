/*
 * Draws a dimension legend: gray guide lines along the top and left edges, with the stored width
 * value as text centered across the top and the stored height value rotated along the left edge.
 * Both values live in the private fields w and h. Setting either property, or calling setSize,
 * updates them and forces an immediate repaint, so the Paint handler always reads the current
 * pair.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace WindowsManager {
    public class ShowSize : UserControl {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Default shown until a caller sets it; it is only display text and has no tie to the
        /// control's real Height.
        /// </summary>
        private int h = 640;
        [Category("ShowSize"), Description("Set the height text")]
        public int HeightText {
            set {
                // Passes the current width through so only the height changes, and setSize
                // repaints.
                setSize(w, value);
            }
            get {
                return h;
            }
        }

        private int w = 480;
        [Category("ShowSize"), Description("Set the width text")]
        public int WidthText {
            set {
                setSize(value, h);
            }
            get {
                return w;
            }
        }

        public ShowSize() {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.SuspendLayout();
            // 
            // ShowSize
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.DimGray;
            this.Name = "ShowSize";
            this.Size = new System.Drawing.Size(515, 402);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.ShowSize_Paint);
            this.ResumeLayout(false);
        }

        public void setSize(int w, int h) {
            this.w = w;
            this.h = h;
            // Refresh repaints synchronously, so the new numbers show at once.
            Refresh();
        }

        private void ShowSize_Paint(object sender, PaintEventArgs e) {
            int height = this.Height;
            int width = this.Width;
            int offset = 20;

            Graphics gr = e.Graphics;
            System.Drawing.Font font = new System.Drawing.Font("Verdana", 10);

            String heightS = h + " px";
            String widthS = w + " px";

            //lines
            gr.DrawLine(Pens.Gray, offset, offset / 2, this.Width - offset, offset / 2);
            gr.DrawLine(Pens.Gray, offset / 2, offset, offset / 2, this.Height - offset);

            //width
            SizeF size = gr.MeasureString(widthS, font);
            gr.DrawString(widthS, font, Brushes.White, width / 2 - size.Width / 2, 0);

            //height
            size = gr.MeasureString(heightS, font);
            // Because the rotation is applied to points before the translation, the negative x
            // given to DrawString below moves the text down the left edge toward its middle.
            gr.TranslateTransform(0, size.Width);
            gr.RotateTransform(-90);
            gr.DrawString(heightS, font, Brushes.White, -(height / 2 - size.Height / 2), 0);

            // Undoes the rotation and translation before the handler returns; the font is created
            // on each paint and released here.
            gr.ResetTransform();
            font.Dispose();


        }
    }
}
