/*
 * Tests frmMain's settings as they pass through Progcfg.ini beside the program. A first start
 * writes the defaults, a later start reads the file back, the option boxes clamp and save what is
 * typed, and the keypad menu toggle saves its state. Each test deletes the file with Beside.Reset
 * before ReadProgConfig, so every run starts from nothing. The asserts read the saved file text
 * through Saved, not the form's own state, so they prove what actually reached the disk.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Xunit;

namespace TesTone.Tests
{
    public class ConfigTests
    {
        /// <summary>
        /// xUnit makes a new instance of the test class for each test, so every test gets its own
        /// frmMain.
        /// </summary>
        readonly frmMain form = new frmMain();

        TextBox Box(string name)
        {
            return Beside.Field<TextBox>(form, name);
        }

        [Fact]
        public void FirstStartWritesTheDefaultsAndLaterStartsReadTheFile()
        {
            Beside.Reset("Progcfg.ini");
            // With the file deleted, ReadProgConfig must write every default. Ini.SetValue stores
            // value.ToString(), which is why the booleans come back as "True" and "False".
            form.ReadProgConfig();
            Assert.Equal("True", Saved("Keypad Enabled"));
            Assert.Equal("2", Saved("Keypad Duration"));
            Assert.Equal("5", Saved("Keypad Volume"));
            Assert.Equal("False", Saved("Echo IP Chars"));
            Assert.Equal("1350", Saved("Server Port"));
            Assert.Equal("2", Box("tbDuration").Text);
            Assert.Equal("5", Box("tbVolume").Text);

            // Keypad Volume is left out on purpose, so it must fall back to its default of 5
            // (checked below). A missing entry returns the default value passed to GetValue.
            File.WriteAllText(Beside.PathOf("Progcfg.ini"), "[Operation]\r\nKeypad Enabled=False\r\n[Playback]\r\nKeypad Duration=7\r\n[Communication]\r\nEcho IP Chars=True\r\nServer Port=1400\r\n");
            frmMain other = new frmMain();
            other.ReadProgConfig();
            Assert.Equal("7", Beside.Field<TextBox>(other, "tbDuration").Text);
            Assert.Equal("5", Beside.Field<TextBox>(other, "tbVolume").Text);
            Assert.False(Beside.Field<ToolStripMenuItem>(other, "tsmiEnableKeypad").Checked);
            Assert.True(other.bEchoIPchars);
        }

        [Fact]
        public void OptionBoxesClampAndSaveWhatIsTyped()
        {
            Beside.Reset("Progcfg.ini");
            form.ReadProgConfig();

            // Setting Text raises the box's TextChanged handler, which clamps the value, rewrites
            // the box and saves it. For example, 99 becomes 60, 0 becomes 1, and a volume of 15
            // becomes 10.
            Box("tbDuration").Text = "99";
            Assert.Equal("60", Box("tbDuration").Text);
            Assert.Equal("60", Saved("Keypad Duration"));
            Box("tbDuration").Text = "0";
            Assert.Equal("1", Box("tbDuration").Text);
            Assert.Equal("1", Saved("Keypad Duration"));
            Box("tbVolume").Text = "15";
            Assert.Equal("10", Box("tbVolume").Text);
            Assert.Equal("10", Saved("Keypad Volume"));

            // Text that is not a number is logged in ErrorLog.txt under the handler's name, and
            // the saved volume keeps its last good value of 10.
            Box("tbVolume").Text = "loud";
            Assert.Contains("tbVolume_TextChanged()", Beside.Read("ErrorLog.txt"));
            Assert.Equal("10", Saved("Keypad Volume"));
        }

        [Fact]
        public void KeypadEnabledTogglesAndSaves()
        {
            Beside.Reset("Progcfg.ini");
            form.ReadProgConfig();
            // The handler is called through reflection with a null sender, so it must not depend
            // on its sender.
            Beside.Call(form, "tsmiEnableKeypad_Click", null, EventArgs.Empty);
            Assert.False(Beside.Field<ToolStripMenuItem>(form, "tsmiEnableKeypad").Checked);
            Assert.Equal("False", Saved("Keypad Enabled"));
        }

        static string Saved(string entry)
        {
            // Takes the first run of non-space characters after "entry =", allowing spaces around
            // the "=". If the entry is absent the match fails and the result is the empty string.
            return Regex.Match(File.ReadAllText(Beside.PathOf("Progcfg.ini")), entry + @" *= *(\S+)").Groups[1].Value;
        }
    }
}
