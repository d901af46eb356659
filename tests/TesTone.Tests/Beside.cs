using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

// The program writes its files beside itself and plays into one tone.wav: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace TesTone.Tests
{
    /// <summary>
    /// The files the program keeps beside itself, and ways into frmMain's own handlers.
    /// </summary>
    static class Beside
    {
        public static string PathOf(string name)
        {
            return Application.StartupPath + @"\" + name;
        }

        public static void Reset(params string[] names)
        {
            foreach (string name in names.Concat(new[] { "ErrorLog.txt", "ActivityLog.txt", "tone.wav" }))
            {
                File.Delete(name == "tone.wav" ? name : PathOf(name));
            }
        }

        public static string Read(string name)
        {
            // Shared for writing, so that the program's own appends are never refused meanwhile.
            try { using (StreamReader reader = new StreamReader(new FileStream(PathOf(name), FileMode.Open, FileAccess.Read, FileShare.ReadWrite))) { return reader.ReadToEnd(); } }
            catch (IOException) { return ""; }
        }

        /// <summary>
        /// Waits up to ten seconds for the log to hold the text, and says whether it does.
        /// </summary>
        public static bool WaitFor(string name, string text)
        {
            for (int i = 0; i < 100 && !Read(name).Contains(text); i++) { Thread.Sleep(100); }
            return Read(name).Contains(text);
        }

        public static T Field<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
        }

        public static void Press(frmMain form, string key)
        {
            Button button = Field<GroupBox>(form, "gbButtons").Controls.OfType<Button>().Single(b => b.Text == key);
            Call(form, "btn1_Click", button, EventArgs.Empty);
        }

        /// <summary>
        /// Makes frmMain as Program.Main does and hands it to the action on an STA thread with a
        /// message loop. Every other form that opens meanwhile (message boxes, dialogs) is handed
        /// to seen, then closed.
        /// </summary>
        public static void OnUiThread(Action<frmMain> action, Action<Form> seen = null)
        {
            Exception error = null;
            Thread thread = new Thread(() =>
            {
                frmMain form = new frmMain();
                System.Windows.Forms.Timer closer = new System.Windows.Forms.Timer { Interval = 100 };
                closer.Tick += (s, e) =>
                {
                    foreach (Form other in Application.OpenForms.Cast<Form>().Where(f => f != form).ToList())
                    {
                        seen?.Invoke(other);
                        other.Close();
                    }
                };
                closer.Start();
                try { action(form); }
                catch (Exception ex) { error = ex; }
                closer.Stop();
            });
            thread.SetApartmentState(ApartmentState.STA);
            thread.Start();
            thread.Join();
            if (error != null) { throw error; }
        }

        /// <summary>
        /// The tone.wav that the sound stand-in wrote: its length in seconds, and the amplitude
        /// (Goertzel) of each frequency asked about. The sound device is closed, and the file
        /// completed, only when the player's device is finalized.
        /// </summary>
        public static double[] Tone(out double seconds, params double[] frequencies)
        {
            for (int i = 0; i < 100 && !(File.Exists("tone.wav") && BitConverter.ToInt32(File.ReadAllBytes("tone.wav"), 4) + 8 == new FileInfo("tone.wav").Length); i++)
            {
                GC.Collect();
                GC.WaitForPendingFinalizers();
                Thread.Sleep(100);
            }
            using (BinaryReader reader = new BinaryReader(File.OpenRead("tone.wav")))
            {
                reader.ReadBytes(12);
                int channels = 1, rate = 0;
                while (true)
                {
                    string id = Encoding.ASCII.GetString(reader.ReadBytes(4));
                    int size = reader.ReadInt32();
                    if (id == "data")
                    {
                        break;
                    }
                    byte[] chunk = reader.ReadBytes(size);
                    if (id == "fmt ")
                    {
                        channels = BitConverter.ToInt16(chunk, 2);
                        rate = BitConverter.ToInt32(chunk, 4);
                    }
                }
                long count = (reader.BaseStream.Length - reader.BaseStream.Position) / (2 * channels);
                double[] samples = new double[count];
                for (long i = 0; i < count; i++)
                {
                    samples[i] = reader.ReadInt16();
                    reader.ReadBytes(2 * (channels - 1));
                }
                seconds = (double)count / rate;
                return frequencies.Select(f =>
                {
                    double coeff = 2 * Math.Cos(2 * Math.PI * f / rate), s1 = 0, s2 = 0;
                    foreach (double x in samples) { double s0 = x + coeff * s1 - s2; s2 = s1; s1 = s0; }
                    return Math.Sqrt(s1 * s1 + s2 * s2 - coeff * s1 * s2) * 2 / count;
                }).ToArray();
            }
        }
    }
}
