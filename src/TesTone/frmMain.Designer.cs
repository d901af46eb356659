namespace TesTone
{
    partial class frmMain
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmMain));
            this.btn1 = new System.Windows.Forms.Button();
            this.tbDuration = new System.Windows.Forms.TextBox();
            this.lblDuration = new System.Windows.Forms.Label();
            this.lblVolume = new System.Windows.Forms.Label();
            this.tbVolume = new System.Windows.Forms.TextBox();
            this.gbOptions = new System.Windows.Forms.GroupBox();
            this.gbButtons = new System.Windows.Forms.GroupBox();
            this.menu = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDisconnectAll = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiEnableKeypad = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiExit = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip1 = new System.Windows.Forms.StatusStrip();
            this.tsslIPportLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslIPport = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslClientsLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.tsslClientCount = new System.Windows.Forms.ToolStripStatusLabel();
            this.gbOptions.SuspendLayout();
            this.gbButtons.SuspendLayout();
            this.menu.SuspendLayout();
            this.statusStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn1
            // 
            this.btn1.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btn1.Location = new System.Drawing.Point(12, 20);
            this.btn1.Name = "btn1";
            this.btn1.Size = new System.Drawing.Size(34, 34);
            this.btn1.TabIndex = 2;
            this.btn1.Text = "1";
            this.btn1.UseVisualStyleBackColor = true;
            this.btn1.Click += new System.EventHandler(this.btn1_Click);
            // 
            // tbDuration
            // 
            this.tbDuration.Location = new System.Drawing.Point(130, 25);
            this.tbDuration.Name = "tbDuration";
            this.tbDuration.Size = new System.Drawing.Size(57, 20);
            this.tbDuration.TabIndex = 3;
            this.tbDuration.Text = "1";
            this.tbDuration.TextChanged += new System.EventHandler(this.tbDuration_TextChanged);
            // 
            // lblDuration
            // 
            this.lblDuration.Location = new System.Drawing.Point(4, 25);
            this.lblDuration.Margin = new System.Windows.Forms.Padding(0);
            this.lblDuration.Name = "lblDuration";
            this.lblDuration.Size = new System.Drawing.Size(130, 17);
            this.lblDuration.TabIndex = 4;
            this.lblDuration.Text = "Duration In 1/2 Seconds";
            // 
            // lblVolume
            // 
            this.lblVolume.Location = new System.Drawing.Point(4, 50);
            this.lblVolume.Name = "lblVolume";
            this.lblVolume.Size = new System.Drawing.Size(88, 16);
            this.lblVolume.TabIndex = 6;
            this.lblVolume.Text = "Volume  (0 to 10)";
            // 
            // tbVolume
            // 
            this.tbVolume.Location = new System.Drawing.Point(130, 50);
            this.tbVolume.Name = "tbVolume";
            this.tbVolume.Size = new System.Drawing.Size(57, 20);
            this.tbVolume.TabIndex = 5;
            this.tbVolume.Text = "5";
            this.tbVolume.TextChanged += new System.EventHandler(this.tbVolume_TextChanged);
            // 
            // gbOptions
            // 
            this.gbOptions.Controls.Add(this.tbVolume);
            this.gbOptions.Controls.Add(this.lblVolume);
            this.gbOptions.Controls.Add(this.tbDuration);
            this.gbOptions.Controls.Add(this.lblDuration);
            this.gbOptions.Location = new System.Drawing.Point(214, 35);
            this.gbOptions.Name = "gbOptions";
            this.gbOptions.Size = new System.Drawing.Size(195, 79);
            this.gbOptions.TabIndex = 7;
            this.gbOptions.TabStop = false;
            this.gbOptions.Text = "Keypad Playback Options";
            // 
            // gbButtons
            // 
            this.gbButtons.Controls.Add(this.btn1);
            this.gbButtons.Location = new System.Drawing.Point(12, 35);
            this.gbButtons.Name = "gbButtons";
            this.gbButtons.Size = new System.Drawing.Size(196, 180);
            this.gbButtons.TabIndex = 8;
            this.gbButtons.TabStop = false;
            this.gbButtons.Text = "Keypad Controls";
            // 
            // menu
            // 
            this.menu.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem});
            this.menu.Location = new System.Drawing.Point(0, 0);
            this.menu.Name = "menu";
            this.menu.Size = new System.Drawing.Size(419, 24);
            this.menu.TabIndex = 9;
            this.menu.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiDisconnectAll,
            this.tsmiEnableKeypad,
            this.tsmiHelpAbout,
            this.toolStripSeparator1,
            this.tsmiExit});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(35, 20);
            this.fileToolStripMenuItem.Text = "File";
            // 
            // tsmiDisconnectAll
            // 
            this.tsmiDisconnectAll.Name = "tsmiDisconnectAll";
            this.tsmiDisconnectAll.Size = new System.Drawing.Size(162, 22);
            this.tsmiDisconnectAll.Text = "Disconnect All";
            this.tsmiDisconnectAll.Click += new System.EventHandler(this.tsmiDisconnectAll_Click);
            // 
            // tsmiEnableKeypad
            // 
            this.tsmiEnableKeypad.Checked = true;
            this.tsmiEnableKeypad.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsmiEnableKeypad.Name = "tsmiEnableKeypad";
            this.tsmiEnableKeypad.Size = new System.Drawing.Size(162, 22);
            this.tsmiEnableKeypad.Text = "Keypad Enabled";
            this.tsmiEnableKeypad.Click += new System.EventHandler(this.tsmiEnableKeypad_Click);
            // 
            // tsmiHelpAbout
            // 
            this.tsmiHelpAbout.Name = "tsmiHelpAbout";
            this.tsmiHelpAbout.Size = new System.Drawing.Size(162, 22);
            this.tsmiHelpAbout.Text = "Help and About";
            this.tsmiHelpAbout.Click += new System.EventHandler(this.tsmiHelpAbout_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(159, 6);
            // 
            // tsmiExit
            // 
            this.tsmiExit.Name = "tsmiExit";
            this.tsmiExit.Size = new System.Drawing.Size(162, 22);
            this.tsmiExit.Text = "Exit";
            this.tsmiExit.Click += new System.EventHandler(this.tsmiExit_Click);
            // 
            // statusStrip1
            // 
            this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsslIPportLabel,
            this.tsslIPport,
            this.tsslClientsLabel,
            this.tsslClientCount});
            this.statusStrip1.Location = new System.Drawing.Point(0, 225);
            this.statusStrip1.Name = "statusStrip1";
            this.statusStrip1.Size = new System.Drawing.Size(419, 22);
            this.statusStrip1.SizingGrip = false;
            this.statusStrip1.TabIndex = 10;
            this.statusStrip1.Text = "statusStrip1";
            // 
            // tsslIPportLabel
            // 
            this.tsslIPportLabel.Name = "tsslIPportLabel";
            this.tsslIPportLabel.Size = new System.Drawing.Size(31, 17);
            this.tsslIPportLabel.Text = "Port:";
            // 
            // tsslIPport
            // 
            this.tsslIPport.AutoSize = false;
            this.tsslIPport.BorderSides = System.Windows.Forms.ToolStripStatusLabelBorderSides.Right;
            this.tsslIPport.ForeColor = System.Drawing.Color.Black;
            this.tsslIPport.Name = "tsslIPport";
            this.tsslIPport.Size = new System.Drawing.Size(36, 17);
            this.tsslIPport.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tsslClientsLabel
            // 
            this.tsslClientsLabel.Name = "tsslClientsLabel";
            this.tsslClientsLabel.Size = new System.Drawing.Size(98, 17);
            this.tsslClientsLabel.Text = "Clients Connected:";
            // 
            // tsslClientCount
            // 
            this.tsslClientCount.ForeColor = System.Drawing.Color.ForestGreen;
            this.tsslClientCount.Name = "tsslClientCount";
            this.tsslClientCount.Size = new System.Drawing.Size(0, 17);
            // 
            // frmMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(419, 247);
            this.Controls.Add(this.statusStrip1);
            this.Controls.Add(this.gbButtons);
            this.Controls.Add(this.gbOptions);
            this.Controls.Add(this.menu);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menu;
            this.MaximizeBox = false;
            this.Name = "frmMain";
            this.Text = "NAL DTMF Tones Generator";
            this.Load += new System.EventHandler(this.frmMain_Load);
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.frmMain_FormClosed);
            this.gbOptions.ResumeLayout(false);
            this.gbOptions.PerformLayout();
            this.gbButtons.ResumeLayout(false);
            this.menu.ResumeLayout(false);
            this.menu.PerformLayout();
            this.statusStrip1.ResumeLayout(false);
            this.statusStrip1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btn1;
        private System.Windows.Forms.TextBox tbDuration;
        private System.Windows.Forms.Label lblDuration;
        private System.Windows.Forms.Label lblVolume;
        private System.Windows.Forms.TextBox tbVolume;
        private System.Windows.Forms.GroupBox gbOptions;
        private System.Windows.Forms.GroupBox gbButtons;
        private System.Windows.Forms.MenuStrip menu;
        private System.Windows.Forms.ToolStripMenuItem fileToolStripMenuItem;
        private System.Windows.Forms.ToolStripMenuItem tsmiDisconnectAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiExit;
        private System.Windows.Forms.StatusStrip statusStrip1;
        private System.Windows.Forms.ToolStripStatusLabel tsslClientsLabel;
        private System.Windows.Forms.ToolStripStatusLabel tsslClientCount;
        private System.Windows.Forms.ToolStripStatusLabel tsslIPportLabel;
        private System.Windows.Forms.ToolStripStatusLabel tsslIPport;
        private System.Windows.Forms.ToolStripMenuItem tsmiEnableKeypad;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpAbout;
    }
}
