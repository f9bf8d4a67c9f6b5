namespace PelbeDex
{
		partial class Panel_CalibrationSequence
		{
				/// <summary> 
				/// Required designer variable.
				/// </summary>
				private System.ComponentModel.IContainer components = null;

				/// <summary> 
				/// Clean up any resources being used.
				/// </summary>
				/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
				protected override void Dispose(bool disposing)
				{
						if (disposing && (components != null))
						{
								components.Dispose();
						}
						base.Dispose(disposing);
				}

				#region Component Designer generated code

				/// <summary> 
				/// Required method for Designer support - do not modify 
				/// the contents of this method with the code editor.
				/// </summary>
				private void InitializeComponent()
				{
			this.SuspendLayout();
			// 
			// Panel_CalibrationSequence
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
			this.BackColor = System.Drawing.Color.Black;
			this.Name = "Panel_CalibrationSequence";
			this.Size = new System.Drawing.Size(640, 480);
			this.ResumeLayout(false);
				}

				#endregion
		}
}
