using System;
using System.Windows.Forms;
using System.Drawing;
using System.IO.Ports;

namespace PelbeDex
{
    partial class MainWindow
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
        	this.components = new System.ComponentModel.Container();
        	System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MainWindow));
        	this.timer1 = new System.Windows.Forms.Timer(this.components);
        	this.connectionToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.disconnectToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.menuStrip1 = new System.Windows.Forms.MenuStrip();
        	this.settingsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.oEMToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.pelbemexToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.omegaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.zensaliaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.miteZaToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.dalsatecToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.sensorPartnersToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.millerToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.processSensorsToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.searchToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
        	this.menuStrip1.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// timer1
        	// 
        	this.timer1.Enabled = true;
        	this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
        	// 
        	// connectionToolStripMenuItem
        	// 
        	this.connectionToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.searchToolStripMenuItem,
									this.disconnectToolStripMenuItem});
        	this.connectionToolStripMenuItem.Name = "connectionToolStripMenuItem";
        	this.connectionToolStripMenuItem.Size = new System.Drawing.Size(81, 20);
        	this.connectionToolStripMenuItem.Text = "Connection";
        	// 
        	// disconnectToolStripMenuItem
        	// 
        	this.disconnectToolStripMenuItem.Name = "disconnectToolStripMenuItem";
        	this.disconnectToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        	this.disconnectToolStripMenuItem.Text = "Disconnect";
        	this.disconnectToolStripMenuItem.Click += new System.EventHandler(this.disconnectToolStripMenuItem_Click_1);
        	// 
        	// menuStrip1
        	// 
        	this.menuStrip1.BackColor = System.Drawing.SystemColors.GradientActiveCaption;
        	this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.connectionToolStripMenuItem,
									this.settingsToolStripMenuItem});
        	this.menuStrip1.Location = new System.Drawing.Point(0, 0);
        	this.menuStrip1.Name = "menuStrip1";
        	this.menuStrip1.Size = new System.Drawing.Size(640, 24);
        	this.menuStrip1.TabIndex = 2;
        	this.menuStrip1.Text = "menuStrip1";
        	// 
        	// settingsToolStripMenuItem
        	// 
        	this.settingsToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.oEMToolStripMenuItem});
        	this.settingsToolStripMenuItem.Name = "settingsToolStripMenuItem";
        	this.settingsToolStripMenuItem.Size = new System.Drawing.Size(61, 20);
        	this.settingsToolStripMenuItem.Text = "Settings";
        	// 
        	// oEMToolStripMenuItem
        	// 
        	this.oEMToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
									this.pelbemexToolStripMenuItem,
									this.omegaToolStripMenuItem,
									this.zensaliaToolStripMenuItem,
									this.miteZaToolStripMenuItem,
									this.dalsatecToolStripMenuItem,
									this.sensorPartnersToolStripMenuItem,
									this.millerToolStripMenuItem,
									this.processSensorsToolStripMenuItem});
        	this.oEMToolStripMenuItem.Name = "oEMToolStripMenuItem";
        	this.oEMToolStripMenuItem.Size = new System.Drawing.Size(100, 22);
        	this.oEMToolStripMenuItem.Text = "OEM";
        	// 
        	// pelbemexToolStripMenuItem
        	// 
        	this.pelbemexToolStripMenuItem.Name = "pelbemexToolStripMenuItem";
        	this.pelbemexToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
        	this.pelbemexToolStripMenuItem.Text = "Pelbemex";
        	this.pelbemexToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
        	// 
        	// omegaToolStripMenuItem
        	// 
        	this.omegaToolStripMenuItem.Name = "omegaToolStripMenuItem";
        	this.omegaToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
        	this.omegaToolStripMenuItem.Text = "Omega";
        	this.omegaToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
        	// 
        	// zensaliaToolStripMenuItem
        	// 
        	this.zensaliaToolStripMenuItem.Name = "zensaliaToolStripMenuItem";
        	this.zensaliaToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
        	this.zensaliaToolStripMenuItem.Text = "Zensalia";
        	this.zensaliaToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
        	// 
        	// miteZaToolStripMenuItem
        	// 
        	this.miteZaToolStripMenuItem.Name = "miteZaToolStripMenuItem";
        	this.miteZaToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
        	this.miteZaToolStripMenuItem.Text = "MITEZA";
        	this.miteZaToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
        	// 
        	// dalsatecToolStripMenuItem
        	// 
        	this.dalsatecToolStripMenuItem.Name = "dalsatecToolStripMenuItem";
        	this.dalsatecToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
        	this.dalsatecToolStripMenuItem.Text = "Dalsatec";
        	this.dalsatecToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
        	// 
        	// sensorPartnersToolStripMenuItem
        	// 
        	this.sensorPartnersToolStripMenuItem.Name = "sensorPartnersToolStripMenuItem";
        	this.sensorPartnersToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
        	this.sensorPartnersToolStripMenuItem.Text = "Sensor Partners";
        	this.sensorPartnersToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
        	// 
        	// millerToolStripMenuItem
        	// 
        	this.millerToolStripMenuItem.Name = "millerToolStripMenuItem";
        	this.millerToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
        	this.millerToolStripMenuItem.Text = "Miller";
        	this.millerToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
        	// 
        	// processSensorsToolStripMenuItem
        	// 
        	this.processSensorsToolStripMenuItem.Name = "processSensorsToolStripMenuItem";
        	this.processSensorsToolStripMenuItem.Size = new System.Drawing.Size(157, 22);
        	this.processSensorsToolStripMenuItem.Text = "Process Sensors";
        	this.processSensorsToolStripMenuItem.Click += new System.EventHandler(this.oemToolStripMenuItem_Click);
        	// 
        	// searchToolStripMenuItem
        	// 
        	this.searchToolStripMenuItem.Name = "searchToolStripMenuItem";
        	this.searchToolStripMenuItem.Size = new System.Drawing.Size(152, 22);
        	this.searchToolStripMenuItem.Text = "Search";
        	this.searchToolStripMenuItem.Click += new System.EventHandler(this.autodetectDeviceToolStripMenuItem_Click);
        	// 
        	// MainWindow
        	// 
        	this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
        	this.BackColor = System.Drawing.SystemColors.ActiveCaptionText;
        	this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
        	this.ClientSize = new System.Drawing.Size(640, 505);
        	this.Controls.Add(this.menuStrip1);
        	this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
        	this.KeyPreview = true;
        	this.MainMenuStrip = this.menuStrip1;
        	this.Name = "MainWindow";
        	this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
        	this.Text = "PelbeDex";
        	this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SplashScreen_FormClosing);
        	this.menuStrip1.ResumeLayout(false);
        	this.menuStrip1.PerformLayout();
        	this.ResumeLayout(false);
        	this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Timer timer1;
        private System.Windows.Forms.ToolStripMenuItem connectionToolStripMenuItem;
        private System.Windows.Forms.MenuStrip menuStrip1;
        private System.Windows.Forms.ToolStripMenuItem disconnectToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem settingsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem oEMToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem pelbemexToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem omegaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem zensaliaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem miteZaToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem dalsatecToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem sensorPartnersToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem millerToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem processSensorsToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem searchToolStripMenuItem;
	}
}
