/*
 * Checks the keypad's sound by measuring the tone.wav it writes. Pressing a key through frmMain's
 * own click handler must give exactly that key's two DTMF frequencies, for the set duration and at
 * the set volume. A disabled keypad or an unknown key must write no file at all. The last two
 * tests run SongWriter and WaveWriter16Bit against a MemoryStream and inspect the bytes directly.
 */
using System.IO;
using System.Windows.Forms;
using DRAROTIX.Audio;
using Xunit;

namespace TesTone.Tests
{
    public class KeypadTests
    {
        /// <summary>
        /// These are the four DTMF row frequencies and four column frequencies. The tests check all
        /// eight, so any stray tone shows up.
        /// </summary>
        static readonly double[] Dtmf = { 697, 770, 852, 941, 1209, 1336, 1477, 1633 };

        [Fact]
        public void KeyFivePlaysItsTwoFrequenciesForTheDuration()
        {
            Beside.Reset();
            frmMain form = new frmMain();
            // The test expects a duration of 2 to give 1.0 second of sound, and a volume of 5 to
            // give an amplitude of about 5000 at each of the key's frequencies.
            Beside.Field<TextBox>(form, "tbDuration").Text = "2";
            Beside.Field<TextBox>(form, "tbVolume").Text = "5";

            Beside.Press(form, "5");

            double seconds;
            double[] amplitudes = Beside.Tone(out seconds, Dtmf);
            Assert.Equal(1.0, seconds, 2);
            for (int i = 0; i < Dtmf.Length; i++)
            {
                // Key 5 is row 770 Hz and column 1336 Hz, so those two must be near 5000. The
                // other six must be under 100, which is leakage only.
                if (Dtmf[i] == 770 || Dtmf[i] == 1336) { Assert.InRange(amplitudes[i], 4500, 5500); }
                else { Assert.InRange(amplitudes[i], 0, 100); }
            }
        }

        [Fact]
        public void NothingPlaysWhenDisabledOrUnknown()
        {
            Beside.Reset();
            frmMain form = new frmMain();
            Beside.Field<ToolStripMenuItem>(form, "tsmiEnableKeypad").Checked = false;
            Beside.Press(form, "1");
            // tone.wav was deleted by Reset, so its absence shows nothing was played.
            Assert.False(File.Exists("tone.wav"));

            // 'E' is not a keypad tone, so SoundTone must log it and write no file.
            form.SoundTone(2, 5, 'E');
            Assert.False(File.Exists("tone.wav"));
            Assert.Contains("Unrecognized tone requested[E]", Beside.Read("ErrorLog.txt"));
        }

        [Fact]
        public void SongWriterSumsNotesAndWritesTheHeaderOnDispose()
        {
            MemoryStream stream = new MemoryStream();
            // At tempo 120 a beat is 44100 * 60 / 120 = 22050 samples, which is half a second.
            SongWriter writer = new SongWriter(stream, 120, false);
            writer.DefaultVolume = 1000;
            writer.AddNote(441, 1);
            // Rewinding to beat 0 makes the second note add onto the first. The sample count
            // therefore stays at 22050, not 44100.
            writer.CurrentBeat = 0;
            writer.AddNote(441, 1);
            Assert.Equal(SongWriter.SampleRate / 2, writer.Header.NumberOfSamples);
            writer.Dispose();

            // CanRead still being true shows that Dispose left the stream open, because
            // closeUnderlyingStream was false.
            Assert.True(stream.CanRead);
            BinaryReader reader = new BinaryReader(stream);
            stream.Position = 4;
            // The RIFF size is 36 plus the data size. Here that is 22050 mono 16-bit samples, or
            // 44100 bytes, which happens to equal SampleRate.
            Assert.Equal(36 + SongWriter.SampleRate, reader.ReadInt32());
            // Byte 40 holds the data chunk size in the 44-byte header.
            stream.Position = 40;
            Assert.Equal(SongWriter.SampleRate, reader.ReadInt32());
            Assert.Equal(44 + SongWriter.SampleRate, stream.Length);
            // A quarter period of 441 Hz in: two peaks of 1000 summed.
            stream.Position = 44 + 2 * 25;
            // Sample 25 is 441 * 25 / 44100 = 0.25 of a period, so the sine is 1 there. The
            // (Int16) cast truncates, which is why the range allows 1998 as well as 2000.
            Assert.InRange(reader.ReadInt16(), 1998, 2000);
        }

        [Fact]
        public void StereoSampleReadsBackEqual()
        {
            MemoryStream stream = new MemoryStream();
            // The arguments are the stream, a rate of 8000, stereo on, and leave the stream open.
            WaveWriter16Bit writer = new WaveWriter16Bit(stream, 8000, true, false);
            writer.Write(new Sample16Bit(-123, 4567));
            // Rewinding lets the sample be read back. Reading moves back over existing data and
            // adds no samples, so the count stays at 1.
            writer.CurrentSample = 0;
            Assert.Equal(new Sample16Bit(-123, 4567), writer.Read());
            Assert.Equal(1, writer.Header.NumberOfSamples);
        }
    }
}
