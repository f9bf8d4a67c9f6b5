/*
 * Fills the control with a ForeColor rectangle on a transparent background, with each corner
 * either rounded as a quarter circle or left square. The properties only store the radius and
 * corner flags. The Paint handler wired in InitializeComponent reads them on each repaint and
 * builds the shape from four corner pieces and three strips.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    public class BorderWindow : UserControl
    {       
        private IContainer components;
        /// <summary>
        /// Requested corner radius. The paint handler doubles it and caps that at the control
        /// height, so a corner is never taller than half the height.
        /// </summary>
        private uint radius;
        /// <summary>
        /// Each flag picks a quarter-circle (true) or a square block (false) for its corner. All
        /// start false, giving square corners.
        /// </summary>
        private bool top_left, top_right, bottom_left, bottom_right;

        public BorderWindow()
        {
            // A Transparent BackColor is accepted only once this style is on, so this call must
            // come before the colour is set.
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            this.BackColor = Color.Transparent;
            InitializeComponent();
        }

        private void BorderWindow_Paint(object sender, PaintEventArgs e)
        {
            SolidBrush brush = new SolidBrush(this.ForeColor);
            // Example: Radius 20 with Height 130 gives diameter 40. Radius 100 gives 200, which is
            // capped to 130 below.
            int diameter = (int)this.radius * 2;
            if(diameter > Height)
            {
                diameter = Height;
            }
            // This local shadows the field and is the clamped size used by every piece below, 65
            // when diameter is 130. Only the height caps it, not the width.
            int radius = diameter / 2;


            // Top Left Corner
            if(top_left)
            {
                // GDI+ angles run clockwise from the positive x axis, so a start of 180 with a
                // sweep of 90 fills the upper-left quarter.
                e.Graphics.FillPie(brush, new Rectangle(0, 0, diameter, diameter), 180.0F, 90.0F);
            }
            else
            {
                e.Graphics.FillRectangle(brush, new Rectangle(0, 0, radius, radius));
            }

            // Top Right Corner
            if(top_right)
            {
                e.Graphics.FillPie(brush, new Rectangle(this.Size.Width - diameter - 1, 0, diameter, diameter), 270.0F, 90.0F);
            }
            else
            {
                // Starting one pixel left of Width - radius and being one pixel wider makes this
                // block end exactly at Width.
                e.Graphics.FillRectangle(brush, new Rectangle(this.Size.Width - radius - 1, 0, radius + 1, radius));
            }

            // Bottom Left Corner
            if(bottom_left)
            {
                e.Graphics.FillPie(brush, new Rectangle(0, this.Size.Height - diameter - 1, diameter, diameter), 90.0F, 90.0F);
            }
            else
            {
                e.Graphics.FillRectangle(brush, new Rectangle(0, this.Size.Height - radius - 1, radius, radius));
            }



            // Bottom Right Corner
            if(bottom_right)
            {
                e.Graphics.FillPie(brush, new Rectangle(this.Size.Width - diameter - 1, this.Size.Height - diameter - 1, diameter, diameter), 0.0F, 90.0F);
            }
            else
            {
                e.Graphics.FillRectangle(brush, new Rectangle(this.Size.Width - radius - 1, this.Size.Height - radius - 1, radius + 1, radius));
            }

            // These strips fill what the corners leave: top and bottom strips between the corner
            // columns, then a full-width middle band Height - diameter tall.
            e.Graphics.FillRectangle(brush, new Rectangle(radius, 0, this.Size.Width - diameter, radius));
            e.Graphics.FillRectangle(brush, new Rectangle(radius, this.Size.Height - radius - 1, this.Size.Width - diameter, radius));
            e.Graphics.FillRectangle(brush, new Rectangle(0, radius, this.Size.Width, this.Size.Height - diameter));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AutoScaleMode None keeps the 150 by 130 default size and the pixel-based corner geometry
        /// from being rescaled.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = AutoScaleMode.None;
            this.Name = "BorderWindow";
            this.Size = new Size(150, 130);
            this.Paint += new PaintEventHandler(this.BorderWindow_Paint);
            this.ResumeLayout(false);
        }

        /// <summary>
        /// The value is only stored and takes effect at the next paint.
        /// </summary>
        [Description("Radius of corner"), Category("Corners")]
        public uint Radius
        {
            get
            {
                return radius;
            }
            set
            {
                radius = value;
            }
        }

        [Description("Top Left Enabled"), Category("Corners")]
        public bool TopLeft
        {
            get
            {
                return top_left;
            }
            set
            {
                top_left = value;
            }
        }
        
        [Description("Top Right Enabled"), Category("Corners")]
        public bool TopRight
        {
            get
            {
                return top_right;
            }
            set
            {
                top_right = value;
            }
        }
        
        [Description("Bottom Left Enabled"), Category("Corners")]
        public bool BottomLeft
        {
            get
            {
                return bottom_left;
            }
            set
            {
                bottom_left = value;
            }
        }
        
        [Description("Bottom Right Enabled"), Category("Corners")]
        public bool BottomRight
        {
            get
            {
                return bottom_right;
            }
            set
            {
                bottom_right = value;
            }
        }

        

    }
}
