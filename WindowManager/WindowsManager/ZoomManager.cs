/*
 * Shows a background image scaled by a zoom factor, lets the user pan it by dragging with the left
 * button, and draws overlay text, edge markers and a small position map. The wheel handler changes
 * zoom, mouse-down records the grab point and mouse-move computes the new image offset. Each of
 * these repaints the control. Paint recomputes the scaled size from the control size, clamps
 * imageLeft/imageTop so the image never leaves a gap at an edge, and renders everything into a
 * bitmap buffer that is then copied to the screen in one call. freeze shows a loading panel and
 * stops panning.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;

namespace WindowsManager
{
    public class ZoomManager : UserControl
    {
        private System.ComponentModel.IContainer components = null;
        private Label label1;
        private Panel pn_loading;

        /// <summary>
        /// Zoom starts at 1.0 and changes in 0.1 steps. The wheel handler keeps it between about
        /// 1.0 and 16.0.
        /// </summary>
        private float zoom = 1.0f;
        int picWidth = 0;
        int picHeight = 0;

        int selectedChannel;

        /// <summary>
        /// Grab point in image coordinates: the cursor position minus the image offset at
        /// mouse-down.
        /// </summary>
        Point PanelMouseDownLocation;

        /// <summary>
        /// Image offsets are zero or negative. A value of -100 means the scaled image starts 100 px
        /// left of or above the control edge.
        /// </summary>
        int imageTop;
        int imageLeft;
        Size outputSize;

        public ZoomManager()
        {
            InitializeComponent();
            MouseWheel += new MouseEventHandler(ZoomManager_MouseWheel);
            MouseDown += new MouseEventHandler(ZoomManager_MouseDown);
            MouseMove += new MouseEventHandler(ZoomManager_MouseMove);
            Refresh();
            picWidth = Width;
            picHeight = Height;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing)
                _backBuffer?.Dispose();
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.label1 = new Label();
            this.pn_loading = new Panel();
            this.pn_loading.SuspendLayout();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new Font("Microsoft Sans Serif", 12F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(177)));
            this.label1.ForeColor = Color.White;
            this.label1.Location = new Point(7, 7);
            this.label1.Name = "label1";
            this.label1.Size = new Size(103, 20);
            this.label1.TabIndex = 0;
            this.label1.Text = "Loading . . .";
            // 
            // pn_loading
            // 
            this.pn_loading.BackColor = Color.Maroon;
            this.pn_loading.Controls.Add(this.label1);
            this.pn_loading.Location = new Point(3, 3);
            this.pn_loading.Name = "pn_loading";
            this.pn_loading.Size = new Size(257, 34);
            this.pn_loading.TabIndex = 1;
            // 
            // ZoomManager
            // 
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = Color.Maroon;
            this.Controls.Add(this.pn_loading);
            this.Name = "ZoomManager";
            this.Size = new Size(469, 390);
            this.Paint += new PaintEventHandler(this.ZoomManager_Paint);
            this.pn_loading.ResumeLayout(false);
            this.pn_loading.PerformLayout();
            this.ResumeLayout(false);
        }

        public void setOutputSize(int width, int height)
        {
            outputSize = new Size(width, height);
        }

        private bool freezed;

        public void freeze(bool f)
        {
            pn_loading.BringToFront();
            label1.Text = "Loading...";
            
            // While true, MouseMove ignores drags. The wheel still changes zoom.
            freezed = f;
            if (f)
                pn_loading.Show();           
            else
                pn_loading.Hide();
        }
        
        private void ZoomManager_MouseMove(object sender, MouseEventArgs e)
        {
            if(!freezed)
            if (e.Button == MouseButtons.Left)
            {
                int newWidth = (int)(picWidth * zoom);
                int newHeight = (int)(picHeight * zoom);

                // Subtracting the grab point keeps the same image pixel under the cursor while
                // dragging.
                int left = e.X - PanelMouseDownLocation.X;
                int top = e.Y - PanelMouseDownLocation.Y;

                // Clamp: a positive offset would leave a gap at the top, so pin to 0. If the
                // bottom edge would rise above the control, align it with the bottom. For example,
                // Height 390 at zoom 2 gives newHeight 780, so top stays within -390..0.
                if (top > 0)
                {
                    imageTop = 0;
                }
                else if (top + newHeight < Height)
                {
                    imageTop = Height - newHeight;
                }
                else
                {
                    imageTop = top;
                }
                if (left > 0)
                {
                    imageLeft = 0;
                }
                else if (left + newWidth < Width)
                {
                    imageLeft = Width - newWidth;
                }
                else
                {
                    imageLeft = left;
                }
                Refresh();
            }           
        }

        private void ZoomManager_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Left)
            {
                // Converts the click from control coordinates to image coordinates by removing the
                // current pan offset.
                var relativePoint = new Point(-imageLeft + e.Location.X, -imageTop + e.Location.Y);
                PanelMouseDownLocation = new Point((-imageLeft) + e.Location.X, (-imageTop) + e.Location.Y);
                Console.WriteLine("Left:" + relativePoint.X + " Top:" + relativePoint.Y);


            }
        }


        public string getZoomStr()
        {
            return String.Format("{0:0.0}", zoom);
        }

        Bitmap _backBuffer;

        private void ZoomManager_Paint(object sender, PaintEventArgs e)
        {
            // The buffer is rebuilt only when the client size changes, and the old bitmap is
            // disposed first.
            if (_backBuffer == null || _backBuffer.Size != ClientSize)
            {
                _backBuffer?.Dispose();
                _backBuffer = new Bitmap(ClientSize.Width, ClientSize.Height);
            }

            var gr = Graphics.FromImage(_backBuffer);
            gr.Clear(Color.DarkGreen);
            gr.SmoothingMode = SmoothingMode.AntiAlias;
            

            

            // Size is re-read on every paint, so a resize changes the scaled image size.
            picWidth = Width;
            picHeight = Height;

            int newWidth = (int)(picWidth * zoom);
            int newHeight = (int)(picHeight * zoom);

            // The same clamp as in MouseMove, repeated here because a zoom change alone alters
            // newWidth/newHeight. At zoom 1.0 this forces both offsets to 0.
            if(imageTop > 0){
                imageTop = 0;
            }
            else if (imageTop + newHeight < Height)
            {
                imageTop = Height - newHeight;
            }
            if (imageLeft > 0)
            {
                imageLeft = 0;
            }
            else if (imageLeft + newWidth < Width)
            {
                imageLeft = Width - newWidth;
            }

            int newLeft = (imageLeft);
            int newTop = (imageTop);

            if (image != null)
                gr.DrawImage(image, newLeft, newTop, newWidth, newHeight);


            Point center = new Point(picWidth / 2, picHeight / 2);
            Font font = new Font("Tahoma", 15, FontStyle.Bold);
            gr.DrawString(getZoomStr() + "x", font, Brushes.White, center);

            int chTxtOffset = 10;
            gr.DrawString("CH " + (selectedChannel + 1), font, Brushes.White, chTxtOffset, chTxtOffset);
            font.Dispose();
            

            //Draw zoom-scaled markers along the top and left edges
            Pen linesPen = new Pen(Color.GhostWhite, 5);
            // Integer division runs first: Width 469 gives 469/150 = 3, and zoom 1.0 gives 10, so
            // the marker is 30 px. At zoom 2.0 it is 60 px. Below 150 px of width the marker
            // length becomes 0.
            int crossWidth = picWidth / 150 * (int)(zoom * 10);
            gr.DrawLine(linesPen, (picWidth / 2) - (crossWidth / 2), 5, (picWidth / 2) + (crossWidth / 2), 5);

            int crossHeight = picHeight / 150 * (int)(zoom * 10);
            gr.DrawLine(linesPen, 5, (picHeight / 2) - (crossHeight / 2), 5, (picHeight / 2) + (crossHeight / 2));
            linesPen.Dispose();


            //miniatura imagem

            SolidBrush dimW = new SolidBrush(Color.FromArgb(128,255,255,255));
            // The map frame is a 51 px square placed 10 px in from the bottom-right corner.
            gr.FillRectangle(dimW, Width - 61, Height - 61, 51, 51); 
            dimW.Dispose();

           

            // The visible fraction of the image scaled to the 50 px map, which works out to about
            // 50/zoom. For example, zoom 2 gives 25 px.
            int previewWidth = (int)(((float)50/ newWidth) * Width);
            int previewHeight = (int)(((float)50 / newHeight) * Height);

            // Converts the pan offset into map pixels, measured back from 60 px before the right
            // edge. At Width 469, zoom 2 and imageLeft -469, this gives 60 - 25 = 35, so the
            // marker sits in the right half of the map.
            int previewLeft= 60-(int)((50f / newWidth) * Math.Abs(imageLeft));
            int previewTop = 60 - (int)((50f / newHeight) * Math.Abs(imageTop));
            Console.WriteLine("Size :" + previewWidth);
            dimW = new SolidBrush(Color.FromArgb(200, 128, 128, 255));
            gr.FillRectangle(dimW, Width - previewLeft, Height - previewTop, previewWidth, previewHeight);
            dimW.Dispose();
            
            gr.Dispose();
            // Copies the finished frame to the screen in one call.
            e.Graphics.DrawImageUnscaled(_backBuffer, 0, 0);
        }

        /// <summary>
        /// Left empty because Paint fills the whole buffer itself. Skipping the background erase
        /// stops it from being drawn over between frames.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
        }

        private void ZoomManager_MouseWheel(object sender, MouseEventArgs e)
        {
            int delta = e.Delta;

            if (delta > 0)
            {
                // Compares tenths as integers. Zooming in stops once zoom reaches 16.0, and
                // zooming out stops at 1.0.
                if ((int)(zoom * 10) < 160)
                    zoom += 0.1f;

            }
            else
            {
                if ((int)(zoom * 10) > 10)
                    zoom -= 0.1f;

            }
            Refresh();
        }
       


        private Image image = null;
        [System.ComponentModel.Category("Window Manager")]
        [System.ComponentModel.Description("Set the Background Image")]
        public Image BckgImage
        {
            // Only stores the image. It appears on the next repaint.
            set { image = value; }
            get { return image; }
        }
    }
}
