/*
 * Draws one straight line in ForeColor over a transparent background, from the control's top-left
 * corner to the point given by LineSize, using a pen as wide as LineWidth. Both are plain fields
 * read by the Paint handler that InitializeComponent attaches.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    public class Line : UserControl
    {
        private IContainer components;
        private int line_width;
        /// <summary>
        /// End point in client coordinates. It is independent of the control's own Size, so any
        /// part beyond the client area is clipped.
        /// </summary>
        private Size line_size;
        
        public Line()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            InitializeComponent();
        }

        private void UserControl1_Paint(object sender, PaintEventArgs e)
        {
            Pen pen = new Pen(this.ForeColor);
            pen.Width = line_width;
            e.Graphics.DrawLine(pen, 0, 0, line_size.Width, line_size.Height);
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "Line";
            this.Paint += new PaintEventHandler(this.UserControl1_Paint);
            this.ResumeLayout(false);
        }

        [Description("Line width"), Category("Layout")]
        public int LineWidth
        {
            get
            {
                return line_width;
            }
            set
            {
                line_width = value;
            }
        }

        [Description("Line size"), Category("Layout")]
        public Size LineSize
        {
            get
            {
                return line_size;
            }
            set
            {
                line_size = value;
            }
        }
    }
}
