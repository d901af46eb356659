/*
 * Checks frmMain's start-up and its menu commands on an STA thread with a message loop, through
 * Beside.OnUiThread. Showing the form must load the config, show the port, build 16 keys, and log
 * and report the refused licence. Help and About text and the Exit command are checked too. Every
 * box that opens meanwhile is passed to the test's handler and then closed by OnUiThread's timer.
 */
using System;
using System.IO;
using System.Windows.Forms;
using Xunit;

namespace TesTone.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartReadsTheConfigAndLogsTheRefusedLicence()
        {
            Beside.Reset("Progcfg.ini");
            string caption = null;
            Beside.OnUiThread(form =>
            {
                // Show runs the form's Load. SocketWrench.Initialize always returns false, so Load
                // logs the failure and shows a "System Error" box, which the timer catches.
                form.Show();
                Assert.Equal("1350", Beside.Field<ToolStripStatusLabel>(form, "tsslIPport").Text);
                // The 16 keys are 0-9, *, #, and A-D, the same set the About text lists.
                Assert.Equal(16, Beside.Field<GroupBox>(form, "gbButtons").Controls.Count);
                form.Close();
            }, box => caption = box.Text);

            Assert.Equal("System Error", caption);
            // Progcfg.ini was deleted at the start, so its presence now shows that start-up wrote
            // the defaults.
            Assert.True(File.Exists(Beside.PathOf("Progcfg.ini")));
            // Each log begins with its header line when it is created anew.
            Assert.Contains("System Information Logfile", Beside.Read("ActivityLog.txt"));
            Assert.Contains("System Error Logfile", Beside.Read("ErrorLog.txt"));
            Assert.Contains("Failure to initialize license key: No Listen Socket Will Be Opened", Beside.Read("ErrorLog.txt"));
        }

        [Fact]
        public void HelpAndAboutShowsTheVersionAndTheCommandFormat()
        {
            string texts = null;
            // About opens as its own form, and its texts, nested controls included, are collected
            // before the timer closes it.
            Beside.OnUiThread(form => Beside.Call(form, "tsmiHelpAbout_Click", null, EventArgs.Empty),
                about => texts = TextsOf(about));

            Assert.Contains("Version 01-00-00-02", texts);
            Assert.Contains("Format: [xx,yy,z]", texts);
            Assert.Contains("z  = Tone to sound (0-9, *, #, A, B, C, D)", texts);
        }

        [Fact]
        public void ExitLogsTheShutdown()
        {
            Beside.Reset();
            Beside.OnUiThread(form =>
            {
                form.Show();
                // Exit must close and dispose the form, and closing logs both the handler's name
                // and the shutdown.
                Beside.Call(form, "tsmiExit_Click", null, EventArgs.Empty);
                Assert.True(form.IsDisposed);
            });

            Assert.Contains("frmMain_FormClosed()", Beside.Read("ActivityLog.txt"));
            Assert.Contains("Application shutdown", Beside.Read("ActivityLog.txt"));
        }

        static string TextsOf(Control control)
        {
            string texts = control.Text;
            // Walks child controls depth-first, joining every text with "|" so the asserts can
            // search one string.
            foreach (Control child in control.Controls) { texts += "|" + TextsOf(child); }
            return texts;
        }
    }
}
