/*
 * Shows three named detector voltages from a device as text, to four decimal places. Update reads
 * each name through one helper that turns the two lookup failures into placeholder text, so a
 * missing or unread value never escapes as an exception.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    /// <summary>
    /// Pop-up with the device's raw detector voltages V_OTS, V_OTS2 and V_ATS. The page that owns
    /// it refreshes it on every update, shown or not, and shows the same instance again, so
    /// closing only hides it.
    /// </summary>
    public class Form_VoltagePopup : Form
    {
        private IContainer components;
        private Label V_OTSLabel;
        private Label V_OTS2Label;
        private Label V_ATSLabel;

        public Form_VoltagePopup()
        {
            InitializeComponent();
        }

        /// <summary>
        /// A voltage the device does not have shows "????", one not read yet shows "----".
        /// </summary>
        public void Update(RalsaRo.GenericModbusDevice device)
        {
            V_OTSLabel.Text = "V_OTS: " + Voltage(device, "V_OTS");
            V_OTS2Label.Text = "V_OTS2: " + Voltage(device, "V_OTS2");
            V_ATSLabel.Text = "V_ATS: " + Voltage(device, "V_ATS");
        }

        private string Voltage(RalsaRo.GenericModbusDevice device, string name)
        {
            try
            {
                // Get returns an object that is unboxed to float here. A null result or a null
                // device throws NullReferenceException, which ends in the "----" branch. For
                // example, 1.23456 shows as "1.2346 V", using the current culture's decimal mark.
                return string.Format("{0:F4} V", (float)device.Get(name));
            }
            catch (ArgumentException)
            {
                return "????";
            }
            catch (NullReferenceException)
            {
                return "----";
            }
        }

        /// <summary>
        /// Closing by the user hides the form, so the owner can show it again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            // Other close reasons, such as the application exiting, still close the form.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
            base.OnFormClosing(e);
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
            this.V_OTSLabel = new System.Windows.Forms.Label();
            this.V_OTS2Label = new System.Windows.Forms.Label();
            this.V_ATSLabel = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // V_OTSLabel
            // 
            this.V_OTSLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.V_OTSLabel.ForeColor = System.Drawing.Color.White;
            this.V_OTSLabel.Location = new System.Drawing.Point(10, 10);
            this.V_OTSLabel.Name = "V_OTSLabel";
            this.V_OTSLabel.Size = new System.Drawing.Size(260, 24);
            this.V_OTSLabel.TabIndex = 0;
            this.V_OTSLabel.Text = "V_OTS: ----";
            // 
            // V_OTS2Label
            // 
            this.V_OTS2Label.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.V_OTS2Label.ForeColor = System.Drawing.Color.White;
            this.V_OTS2Label.Location = new System.Drawing.Point(10, 40);
            this.V_OTS2Label.Name = "V_OTS2Label";
            this.V_OTS2Label.Size = new System.Drawing.Size(260, 24);
            this.V_OTS2Label.TabIndex = 1;
            this.V_OTS2Label.Text = "V_OTS2: ----";
            // 
            // V_ATSLabel
            // 
            this.V_ATSLabel.Font = new System.Drawing.Font("Arial", 15.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.V_ATSLabel.ForeColor = System.Drawing.Color.White;
            this.V_ATSLabel.Location = new System.Drawing.Point(10, 70);
            this.V_ATSLabel.Name = "V_ATSLabel";
            this.V_ATSLabel.Size = new System.Drawing.Size(260, 24);
            this.V_ATSLabel.TabIndex = 2;
            this.V_ATSLabel.Text = "V_ATS: ----";
            // 
            // Form_VoltagePopup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(280, 104);
            this.Controls.Add(this.V_ATSLabel);
            this.Controls.Add(this.V_OTS2Label);
            this.Controls.Add(this.V_OTSLabel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form_VoltagePopup";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Voltages";
            this.ResumeLayout(false);
        }
    }
}
