namespace TesTone
{
  partial class frmAbout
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

    #region Windows Form Designer generated code

    /// <summary>
    /// Required method for Designer support - do not modify
    /// the contents of this method with the code editor.
    /// </summary>
    private void InitializeComponent()
    {
      this.btnOk = new System.Windows.Forms.Button();
      this.lblAbout = new System.Windows.Forms.Label();
      this.lblSoftwareID = new System.Windows.Forms.Label();
      this.lblLine1 = new System.Windows.Forms.Label();
      this.lblMsgHelp = new System.Windows.Forms.Label();
      this.lblCmndHelpHeader = new System.Windows.Forms.Label();
      this.lblLine2 = new System.Windows.Forms.Label();
      this.lblCmndHelp = new System.Windows.Forms.Label();
      this.lblVerBanner = new System.Windows.Forms.Label();
      this.SuspendLayout();
      // 
      // btnOk
      // 
      this.btnOk.Location = new System.Drawing.Point(12, 144);
      this.btnOk.Name = "btnOk";
      this.btnOk.Size = new System.Drawing.Size(118, 23);
      this.btnOk.TabIndex = 0;
      this.btnOk.Text = "Close";
      this.btnOk.UseVisualStyleBackColor = true;
      this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
      // 
      // lblAbout
      // 
      this.lblAbout.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblAbout.Location = new System.Drawing.Point(9, 68);
      this.lblAbout.Name = "lblAbout";
      this.lblAbout.Size = new System.Drawing.Size(278, 22);
      this.lblAbout.TabIndex = 1;
      this.lblAbout.Text = "Test Version Info";
      this.lblAbout.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblSoftwareID
      // 
      this.lblSoftwareID.Font = new System.Drawing.Font("Microsoft Sans Serif", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblSoftwareID.ForeColor = System.Drawing.Color.Goldenrod;
      this.lblSoftwareID.Location = new System.Drawing.Point(10, 9);
      this.lblSoftwareID.Name = "lblSoftwareID";
      this.lblSoftwareID.Size = new System.Drawing.Size(278, 25);
      this.lblSoftwareID.TabIndex = 2;
      this.lblSoftwareID.Text = "SAS DTMF Tones Generator";
      this.lblSoftwareID.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblLine1
      // 
      this.lblLine1.BackColor = System.Drawing.SystemColors.ControlDark;
      this.lblLine1.ForeColor = System.Drawing.SystemColors.ControlDark;
      this.lblLine1.Location = new System.Drawing.Point(12, 40);
      this.lblLine1.Name = "lblLine1";
      this.lblLine1.Size = new System.Drawing.Size(278, 1);
      this.lblLine1.TabIndex = 3;
      // 
      // lblMsgHelp
      // 
      this.lblMsgHelp.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblMsgHelp.ForeColor = System.Drawing.Color.SlateGray;
      this.lblMsgHelp.Location = new System.Drawing.Point(309, 102);
      this.lblMsgHelp.Name = "lblMsgHelp";
      this.lblMsgHelp.Size = new System.Drawing.Size(278, 68);
      this.lblMsgHelp.TabIndex = 4;
      this.lblMsgHelp.Text = "Test Text";
      // 
      // lblCmndHelpHeader
      // 
      this.lblCmndHelpHeader.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCmndHelpHeader.Location = new System.Drawing.Point(309, 69);
      this.lblCmndHelpHeader.Name = "lblCmndHelpHeader";
      this.lblCmndHelpHeader.Size = new System.Drawing.Size(278, 22);
      this.lblCmndHelpHeader.TabIndex = 5;
      this.lblCmndHelpHeader.Text = "Format: [xx,yy,z]";
      this.lblCmndHelpHeader.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
      // 
      // lblLine2
      // 
      this.lblLine2.BackColor = System.Drawing.SystemColors.ControlDark;
      this.lblLine2.ForeColor = System.Drawing.SystemColors.ControlDark;
      this.lblLine2.Location = new System.Drawing.Point(309, 38);
      this.lblLine2.Name = "lblLine2";
      this.lblLine2.Size = new System.Drawing.Size(278, 1);
      this.lblLine2.TabIndex = 7;
      // 
      // lblCmndHelp
      // 
      this.lblCmndHelp.BackColor = System.Drawing.SystemColors.ControlDark;
      this.lblCmndHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblCmndHelp.ForeColor = System.Drawing.SystemColors.Menu;
      this.lblCmndHelp.Location = new System.Drawing.Point(309, 38);
      this.lblCmndHelp.Name = "lblCmndHelp";
      this.lblCmndHelp.Size = new System.Drawing.Size(132, 18);
      this.lblCmndHelp.TabIndex = 9;
      this.lblCmndHelp.Text = "IP Cmnd Protocol";
      this.lblCmndHelp.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // lblVerBanner
      // 
      this.lblVerBanner.BackColor = System.Drawing.SystemColors.ControlDark;
      this.lblVerBanner.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
      this.lblVerBanner.ForeColor = System.Drawing.SystemColors.Menu;
      this.lblVerBanner.Location = new System.Drawing.Point(12, 40);
      this.lblVerBanner.Name = "lblVerBanner";
      this.lblVerBanner.Size = new System.Drawing.Size(70, 18);
      this.lblVerBanner.TabIndex = 10;
      this.lblVerBanner.Text = "Version";
      this.lblVerBanner.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
      // 
      // frmAbout
      // 
      this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
      this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
      this.ClientSize = new System.Drawing.Size(602, 179);
      this.Controls.Add(this.lblVerBanner);
      this.Controls.Add(this.lblCmndHelp);
      this.Controls.Add(this.lblCmndHelpHeader);
      this.Controls.Add(this.lblMsgHelp);
      this.Controls.Add(this.lblLine2);
      this.Controls.Add(this.lblLine1);
      this.Controls.Add(this.lblSoftwareID);
      this.Controls.Add(this.lblAbout);
      this.Controls.Add(this.btnOk);
      this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmAbout";
      this.ShowIcon = false;
      this.ShowInTaskbar = false;
      this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
      this.Text = "Version Information";
      this.TopMost = true;
      this.Load += new System.EventHandler(this.frmAbout_Load);
      this.ResumeLayout(false);

    }

    #endregion

    private System.Windows.Forms.Button btnOk;
    private System.Windows.Forms.Label lblAbout;
    private System.Windows.Forms.Label lblSoftwareID;
    private System.Windows.Forms.Label lblLine1;
    private System.Windows.Forms.Label lblMsgHelp;
    private System.Windows.Forms.Label lblCmndHelpHeader;
    private System.Windows.Forms.Label lblLine2;
    private System.Windows.Forms.Label lblCmndHelp;
    private System.Windows.Forms.Label lblVerBanner;
  }
}
