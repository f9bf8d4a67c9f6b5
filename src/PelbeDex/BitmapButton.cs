/*
 * A WinForms user control that works as a button by swapping its stretched background among three
 * caller-supplied images for the released, pressed and disabled looks. Mouse down and up switch
 * between the pressed and released images. The Enabled-change handler moves the control into or
 * out of the disabled state and repaints it. The image properties store each image and show it at
 * once only when it matches the current state.
 */
using System;
using System.Windows.Forms;
using System.Drawing;
using System.ComponentModel;

namespace PelbeDex
{
    public class BitmapButton : UserControl
    {
        private System.ComponentModel.IContainer components;

        protected Image button_up;
        protected Image button_down;
        protected Image button_disabled;

        protected enum button_state { Released, Pressed, Disabled };
        /// <summary>
        /// Tracks which image is showing; Disabled makes both mouse handlers do nothing.
        /// </summary>
        protected button_state state;

        public BitmapButton()
        {
            InitializeComponent();
            // The image fields are still unset at this point, so this assigns null and the picture
            // appears only once an image property is set; state starts as Released, the enum's
            // default.
            if (this.Enabled)
                BackgroundImage = button_up;
            else
                BackgroundImage = button_disabled;
            BackgroundImageLayout = ImageLayout.Stretch;
        }

        private void pictureBox1_MouseDown(object sender, MouseEventArgs e)
        {
            // While disabled, mouse presses leave the disabled image in place.
            if (state != button_state.Disabled)
            {
                BackgroundImage = button_down;
                state = button_state.Pressed;
            }
        }

        private void pictureBox1_MouseUp(object sender, MouseEventArgs e)
        {
            if (state != button_state.Disabled)
            {
                // The button returns to the up image on any mouse release, wherever the pointer
                // is.
                BackgroundImage = button_up;
                state = button_state.Released;
            }
        }

        private void BitmapButton_EnabledChanged(object sender, EventArgs e)
        {
            if (this.Enabled)
            {
                state = button_state.Released;
                BackgroundImage = button_up;
            }
            else
            {
                state = button_state.Disabled;
                BackgroundImage = button_disabled;
            }
            // Refresh repaints at once instead of waiting for the next paint cycle.
            Refresh();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.DoubleBuffered = true;
            this.Name = "BitmapButton";
            this.Size = new System.Drawing.Size(76, 76);
            this.EnabledChanged += new System.EventHandler(this.BitmapButton_EnabledChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseDown);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBox1_MouseUp);
            this.ResumeLayout(false);
        }

        #region properties

        [CategoryAttribute("Button"),
        Description("Image for button up")]
        public Image Image_ButtonUp
        {
            get
            {
                return this.button_up;
            }
            set
            {
                this.button_up = value;
                // If the up image is replaced while the button is pressed or disabled, it is
                // stored but first shown on the next MouseUp or re-enable.
                if (this.Enabled == true && this.state == button_state.Released)
                    this.BackgroundImage = value;
            }
        }

        [CategoryAttribute("Button"),
        Description("Image for button down")]
        public Image Image_ButtonDown
        {
            get
            {
                return this.button_down;
            }
            set
            {
                // The down image is never shown here; it takes effect on the next MouseDown.
                this.button_down = value;
            }
        }

        [CategoryAttribute("Button"),
        Description("Image for button disabled")]
        public Image Image_ButtonDisabled
        {
            get
            {
                return this.button_disabled;
            }
            set
            {
                this.button_disabled = value;
                // The disabled image is shown at once only if the control is already disabled.
                if (this.Enabled == false)
                    this.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Hidden from the designer and its serialization because the state handlers overwrite the
        /// background whenever the state changes.
        /// </summary>
        [Browsable(false),
        Bindable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Never)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        [Browsable(false),
        Bindable(false),
        DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden),
        EditorBrowsable(EditorBrowsableState.Never)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }
        #endregion
    }
}
