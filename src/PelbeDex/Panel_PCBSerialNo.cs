/*
 * Shows and edits three traceability numbers for a device: the PCB serial, the enclosure serial
 * and the metalwork batch. The constructor fills the text boxes from device values. Apply parses
 * all three and sends them in one write command, then a timer polls the device until the write
 * fails or finishes. Every page change goes through the delegate passed to the constructor, run on
 * the control's thread via Invoke.
 */
using System;
using System.Windows.Forms;
using RalsaRo;

namespace PelbeDex
{
    public partial class Panel_PCBSerialNo : MiddleClass
    {
        protected GenericModbusDevice _device;
        protected ChangePageDelegate _changepage;

        public override bool IsType(string id)
        {
            // This panel answers to its own class name.
            if (string.Compare(id, "Panel_PCBSerialNo") == 0)
                return true;

            return false;
        }

        public Panel_PCBSerialNo(GenericModbusDevice device, ChangePageDelegate ChangePage)
        {
            InitializeComponent();
            _device = device;
            _changepage = ChangePage;
            try
            {
                // Each value is read in its own try block, so a failed read or cast leaves that
                // box's designer placeholder text and does not stop the other two reads.
                UInt32 PCBSerial = (UInt32)_device.Get("PCB_SerialNo");
                PCBSerialNoText.Text = PCBSerial.ToString();
            }
            catch { }
            try
            {
                UInt32 EnclosureSerial = (UInt32)_device.Get("Enclosure_SerialNo");
                EnclosureSerialNoText.Text = EnclosureSerial.ToString();
            }
            catch { }
            try
            {
                UInt32 MetalBatch = (UInt32)_device.Get("Metalwork_BatchNo");
                MetalworkBatchNoText.Text = MetalBatch.ToString();
            }
            catch { }
            // Hide Skip button by default
            SkipButton.Hide();
        }
        /// <summary>
        /// Only the clock label is refreshed here; the serial numbers are not re-read from the
        /// device.
        /// </summary>
        public override void UpdateData()
        {
            DateTimeLabel.Text = DateTime.Now.ToString();
        }
        private void ExitButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_Previous);
        }
        private void ApplyButton_Click(object sender, EventArgs e)
        {
            UInt32 newPCBSerial;
            try
            {
                // Convert.ToUInt32 throws on empty text, letters, a minus sign or anything above
                // 4294967295, so "-1" or "5000000000" shows the error and nothing is sent.
                newPCBSerial = Convert.ToUInt32(PCBSerialNoText.Text);
            }
            catch
            {
                MessageBox.Show("'" + PCBSerialNoText.Text + "' is not a valid input", "Traceability", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            UInt32 newEnclosureSerial;
            try
            {
                newEnclosureSerial = Convert.ToUInt32(EnclosureSerialNoText.Text);
            }
            catch
            {
                MessageBox.Show("'" + EnclosureSerialNoText.Text + "' is not a valid input", "Traceability", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            UInt32 newMetalworkBatch;
            try
            {
                newMetalworkBatch = Convert.ToUInt32(MetalworkBatchNoText.Text);
            }
            catch
            {
                MessageBox.Show("'" + MetalworkBatchNoText.Text + "' is not a valid input", "Traceability", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
            // The command is sent only after all three values parse, and Apply is disabled so a
            // second write cannot start while the timer polls.
            _device.Command("WriteSerialNos", newPCBSerial, newEnclosureSerial, newMetalworkBatch);
            timer1.Enabled = true;
            ApplyButton.Enabled = false;
        }

        private void timer1_Tick(object sender, EventArgs e)
        {
            // Check if error writing new values
            if ((bool)_device.Command("WriteError"))
            {
                timer1.Enabled = false;
                MessageBox.Show("Error writing parameters", "Traceability", MessageBoxButtons.OK, MessageBoxIcon.Error);
                ApplyButton.Enabled = true;
            }
            // Check if writing is still pending
            else if ((bool)_device.Command("WritePending"))
            {
            }
            else
            {
                timer1.Enabled = false;
                // Write complete!
                this.Invoke(_changepage, PageListItem.P_FinishPrevious);
            }
        }
        /// <summary>
        /// The constructor hides Skip, so it appears only after a caller shows it.
        /// </summary>
        public void ShowSkipButton()
        {
            SkipButton.Show();
        }
        public void HideSkipButton()
        {
            SkipButton.Hide();
        }

        private void SkipButton_Click(object sender, EventArgs e)
        {
            this.Invoke(_changepage, PageListItem.P_SkipToNext);
        }
    }
}
