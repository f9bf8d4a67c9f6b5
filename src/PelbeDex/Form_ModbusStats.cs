/*
 * Shows thirteen named Modbus communication counters beside their current values, and lets the
 * user set them back to zero. Each Update keeps the diagnostics object it receives, and the reset
 * button later acts on that object. Update writes the counters into the count labels by position,
 * so the counter list in Update and the name list in InitializeComponent must keep the same order
 * and length.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace PelbeDex
{
    /// <summary>
    /// Pop-up with the request list's communication counters. The page that owns it refreshes it
    /// on every update, shown or not, and shows the same instance again, so closing only hides it.
    /// </summary>
    public class Form_ModbusStats : Form
    {
        protected RalsaRo.InterfaceDiagnostics _diagnostics;

        private IContainer components;
        private Label[] NameLabels;
        private Label[] CountLabels;
        private BitmapButton ResetButton;

        public Form_ModbusStats()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Shows the counters in the order InterfaceDiagnostics declares them.
        /// </summary>
        public void Update(RalsaRo.InterfaceDiagnostics diagnostics)
        {
            // This is stored before the null check. A null call leaves the old numbers on screen,
            // but the reset button then does nothing until a real object arrives.
            _diagnostics = diagnostics;
            if (diagnostics == null)
                return;
            int[] counts = {
                diagnostics.GoodCommCount,
                diagnostics.BadCommCount,
                diagnostics.BadInARowCount,
                diagnostics.BadInARowMax,
                diagnostics.TimeoutCount,
                diagnostics.ReplyMismatchCount,
                diagnostics.CRCMismatchCount,
                diagnostics.ExceptionCount,
                diagnostics.IllegalFunctionCount,
                diagnostics.IllegalDataAddressCount,
                diagnostics.IllegalDataValueCount,
                diagnostics.SlaveFailureCount,
                diagnostics.UnknownErrorCount
            };
            // Index i pairs with CountLabels[i]. A counter added here without a matching name
            // would run past the label array and throw IndexOutOfRangeException.
            for (int i = 0; i < counts.Length; i++)
                CountLabels[i].Text = counts[i].ToString();
        }

        private void ResetButton_Click(object sender, EventArgs e)
        {
            if (_diagnostics != null)
            {
                // The reset comes before the redraw, so the labels show the zeroed counters at
                // once instead of waiting for the owner's next refresh.
                _diagnostics.Reset();
                Update(_diagnostics);
            }
        }

        /// <summary>
        /// Closing by the user hides the form, so the owner can show it again.
        /// </summary>
        protected override void OnFormClosing(FormClosingEventArgs e)
        {
            if (e.CloseReason == CloseReason.UserClosing)
            {
                // Cancelling only the user's close keeps this instance and its controls for reuse.
                // Other close reasons, such as the application shutting down, still close the
                // form.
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
            string[] names = {
                "Good",
                "Bad",
                "Bad in a row",
                "Most bad in a row",
                "Timeout",
                "Reply mismatch",
                "CRC mismatch",
                "Exception",
                "Illegal function",
                "Illegal data address",
                "Illegal data value",
                "Slave failure",
                "Unknown error"
            };
            this.NameLabels = new Label[names.Length];
            this.CountLabels = new Label[names.Length];
            this.ResetButton = new PelbeDex.BitmapButton();
            this.SuspendLayout();
            for (int i = 0; i < names.Length; i++)
            {
                this.NameLabels[i] = new Label();
                this.NameLabels[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.NameLabels[i].ForeColor = System.Drawing.Color.White;
                this.NameLabels[i].Location = new System.Drawing.Point(10, 10 + 24 * i);
                this.NameLabels[i].Name = "NameLabel" + i;
                this.NameLabels[i].Size = new System.Drawing.Size(170, 22);
                this.NameLabels[i].Text = names[i];
                this.CountLabels[i] = new Label();
                this.CountLabels[i].Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
                this.CountLabels[i].ForeColor = System.Drawing.Color.White;
                this.CountLabels[i].Location = new System.Drawing.Point(180, 10 + 24 * i);
                this.CountLabels[i].Name = "CountLabel" + i;
                this.CountLabels[i].Size = new System.Drawing.Size(90, 22);
                this.CountLabels[i].Text = "0";
                this.CountLabels[i].TextAlign = System.Drawing.ContentAlignment.TopRight;
                this.Controls.Add(this.NameLabels[i]);
                this.Controls.Add(this.CountLabels[i]);
            }
            // 
            // ResetButton
            // 
            this.ResetButton.Image_ButtonDisabled = null;
            this.ResetButton.Image_ButtonDown = global::PelbeDex.Properties.Resources.b152_reset_p;
            this.ResetButton.Image_ButtonUp = global::PelbeDex.Properties.Resources.b152_reset;
            this.ResetButton.Location = new System.Drawing.Point(194, 330);
            this.ResetButton.Name = "ResetButton";
            this.ResetButton.Size = new System.Drawing.Size(76, 76);
            this.ResetButton.TabIndex = 0;
            this.ResetButton.Click += new System.EventHandler(this.ResetButton_Click);
            // 
            // Form_ModbusStats
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.BackColor = System.Drawing.Color.Black;
            this.ClientSize = new System.Drawing.Size(280, 416);
            this.Controls.Add(this.ResetButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "Form_ModbusStats";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Modbus Statistics";
            this.ResumeLayout(false);
        }
    }
}
