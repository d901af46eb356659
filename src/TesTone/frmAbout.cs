/*
 * An about dialog that, on load, shows the version string and help text for the [xx,yy,z] command
 * format; its button closes it. The Main field must be set before the form loads, because a load
 * error is recorded through it.
 */
using System;
using System.Windows.Forms;

namespace TesTone
{
  public partial class frmAbout : Form
  {
    public frmMain Main;
    
    public frmAbout()
		{
			InitializeComponent();
		}

    private void frmAbout_Load(object sender, EventArgs e)
    {
			try
			{
				lblAbout.Text = "Version " + frmMain.gcVERSION_STRING;
				lblCmndHelpHeader.Text = "Format: [xx,yy,z]";
				string strCmndMsg = "xx = duration in 1/2 second intervals (00 to 60)\n\r";
				strCmndMsg += "yy = volume (00 to 10)\n\r";
				strCmndMsg += "z  = Tone to sound (0-9, *, #, A, B, C, D)";
				lblMsgHelp.Text = strCmndMsg;
			}
			catch (Exception ex)
			{
				Main.RecordError("frmAbout_Load", ex.Message, frmMain.gcNO);
			}
    }

    private void btnOk_Click(object sender, EventArgs e)
    {
      Close();
    }
  }
}
