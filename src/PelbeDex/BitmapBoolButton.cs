/*
 * A two-state image button draws one of six images as its background, chosen by its checked state,
 * whether it is enabled, and whether the mouse is held down on it. The Image_ properties fill the
 * six image fields, and Checked holds the state. The constructor, the mouse handlers,
 * EnabledChanged and the property setters each assign BackgroundImage directly, with no central
 * redraw method. Clicking never flips the state: the mouse handlers only swap between the normal
 * and pressed images, so callers must set Checked themselves.
 */
namespace PelbeDex
{
    using System;
    using System.ComponentModel;

    using System.Drawing;
    using System.Windows.Forms;

    public class BitmapBoolButton : UserControl
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Normal (enabled, not pressed) images for the true and false states; the Checked setter
        /// and the mouse handlers show these.
        /// </summary>
        protected Image button_true;
        protected Image button_false;

        /// <summary>
        /// Pressed images, shown only between MouseDown and the next MouseUp or MouseLeave while
        /// the control is enabled.
        /// </summary>
        protected Image button_true_p;
        protected Image button_false_p;

        /// <summary>
        /// Disabled images, chosen only by the constructor and by EnabledChanged when Enabled is
        /// false.
        /// </summary>
        protected Image button_true_d;
        protected Image button_false_d;

        /// <summary>
        /// Backing value for Checked; it starts false, and no handler in this class changes it.
        /// </summary>
        protected bool ButtonBoolState;

        public BitmapBoolButton()
        {
            // At this point ButtonBoolState is false and Enabled is true, so this picks
            // button_false. No image property has been set yet, so it holds whatever that field
            // holds when construction runs.
            if ((this.ButtonBoolState == true) && (this.Enabled == true))
            {
                this.BackgroundImage = button_true;
            }
            else if ((this.ButtonBoolState == false) && (this.Enabled == true))
            {
                this.BackgroundImage = button_false;
            }
            else if ((this.ButtonBoolState == true) && (this.Enabled == false))
            {
                this.BackgroundImage = button_true_d;

            }
            else
            {
                this.BackgroundImage = button_false_d;

            }

            // Stretch scales whichever image is shown to the control size, 76 by 76 unless
            // resized.
            this.BackgroundImageLayout = ImageLayout.Stretch;

            // The handlers are attached here, so image swaps on mouse or Enabled changes only
            // start after this call.
            InitializeComponent();
        }

        /// <summary>
        /// Releasing the button returns to the normal image for the current state; disabled
        /// controls keep their disabled image.
        /// </summary>
        private void BitmapBoolButton_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.Enabled == true)
            {
                if (this.ButtonBoolState == true)
                {
                    this.BackgroundImage = button_true;
                }
                else
                {
                    this.BackgroundImage = button_false;
                }
            }
        }

        /// <summary>
        /// Leaving while still pressed also restores the normal image, so a press dragged off the
        /// control does not stay drawn as pressed.
        /// </summary>
        private void BitmapBoolButton_MouseLeave(object sender, System.EventArgs e)
        {
            if (this.Enabled == true)
            {
                if (this.ButtonBoolState == true)
                {
                    this.BackgroundImage = button_true;
                }
                else
                {
                    this.BackgroundImage = button_false;
                }
            }
        }

        /// <summary>
        /// Shows the pressed variant; for example, with Checked true the background becomes
        /// button_true_p until release or leave.
        /// </summary>
        private void BitmapBoolButton_MouseDown(object sender, System.Windows.Forms.MouseEventArgs e)
        {
            if (this.Enabled == true)
            {
                if (this.ButtonBoolState == true)
                {
                    this.BackgroundImage = button_true_p;
                }
                else
                {
                    this.BackgroundImage = button_false_p;
                }
            }
        }

        /// <summary>
        /// All four state and Enabled combinations map to one image, the same table the constructor
        /// uses, so re-enabling returns to the normal image for the current state.
        /// </summary>
        private void BitmapBoolButton_EnabledChanged(object sender, System.EventArgs e)
        {
            if ((this.ButtonBoolState == true) && (this.Enabled == true))
            {
                this.BackgroundImage = button_true;
            }
            else if ((this.ButtonBoolState == false) && (this.Enabled == true))
            {
                this.BackgroundImage = button_false;
            }
            else if ((this.ButtonBoolState == true) && (this.Enabled == false))
            {
                this.BackgroundImage = button_true_d;

            }
            else
            {
                this.BackgroundImage = button_false_d;

            }

        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // Only managed components are released here, and only on an explicit Dispose; the
            // assigned images are not disposed by this class.
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contentsof this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // 
            // BitmapBoolButton
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;

            this.Name = "BitmapBoolButton";
            this.Size = new System.Drawing.Size(76, 76);
            this.EnabledChanged += new System.EventHandler(this.BitmapBoolButton_EnabledChanged);
            this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.BitmapBoolButton_MouseDown);
            this.MouseLeave += new System.EventHandler(this.BitmapBoolButton_MouseLeave);
            this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.BitmapBoolButton_MouseUp);
            this.ResumeLayout(false);

        }

        [CategoryAttribute("Button"),
       DescriptionAttribute("Image for button false")]
        public System.Drawing.Image Image_ButtonFalse
        {
            get { return this.button_false; }
            // The new image appears at once only if the state is false; Enabled is not checked
            // here.
            set
            {
                this.button_false = value;
                if (this.ButtonBoolState == false)
                    this.BackgroundImage = value;
            }
        }

        [CategoryAttribute("Button"),
       DescriptionAttribute("Image for button true")]
        public System.Drawing.Image Image_ButtonTrue
        {
            get { return this.button_true; }
            set
            {
                this.button_true = value;
                if (this.ButtonBoolState == true)
                    this.BackgroundImage = value;
            }
        }

        [CategoryAttribute("Button"),
       DescriptionAttribute("Pressed image for button false")]
        public System.Drawing.Image Image_ButtonFalsePressed
        {
            get { return this.button_false_p; }
            // Pressed and disabled setters only store the image; it appears on the next MouseDown
            // or EnabledChanged.
            set { this.button_false_p = value; }
        }

        [CategoryAttribute("Button"),
       DescriptionAttribute("Pressed image for button true")]
        public System.Drawing.Image Image_ButtonTruePressed
        {
            get { return this.button_true_p; }
            set { this.button_true_p = value; }
        }

        [CategoryAttribute("Button"),
        DescriptionAttribute("Disabled image for button false")]
        public System.Drawing.Image Image_ButtonFalseDisabled
        {
            get { return this.button_false_d; }
            set { this.button_false_d = value; }
        }

        [CategoryAttribute("Button"),
       DescriptionAttribute("Disabled image for button true")]
        public System.Drawing.Image Image_ButtonTrueDisabled
        {
            get { return this.button_true_d; }
            set { this.button_true_d = value; }
        }

        [CategoryAttribute("Button"),
       DescriptionAttribute("Checked")]
        public bool Checked
        {
            get { return this.ButtonBoolState; }
            set
            {
                // Assigning the current value does nothing; a real change shows the normal image
                // for the new state.
                if (this.ButtonBoolState != value)
                {
                    this.ButtonBoolState = value;

                    if (this.ButtonBoolState == true)
                    {
                        this.BackgroundImage = button_true;
                    }
                    else
                    {
                        this.BackgroundImage = button_false;
                    }
                }
            }
        }

        /// <summary>
        /// Deactivation of the image-assignment.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Bindable(false), Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override Image BackgroundImage
        {
            // Hidden from the designer and from serialization, so the runtime-chosen image is not
            // written to designer code; the Image_ properties are what get saved.
            get { return base.BackgroundImage; }
            set { base.BackgroundImage = value; }
        }

        /// <summary>
        /// Deactivation of the image-layout.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never), Bindable(false), Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return base.BackgroundImageLayout; }
            set { base.BackgroundImageLayout = value; }
        }

    }
}
