using System;
using System.IO;

namespace DRAROTIX.Audio
{
  /// <summary>
  /// Writes notes as sine waves into a 16-bit WAV stream, timed in beats of 60/tempo seconds. A
  /// note written where samples already stand is added to them, so notes can sound together.
  /// The stream is left open when the writer is disposed.
  /// </summary>
  public class SongWriter : WaveWriter16Bit
  {
    public const int SampleRate = 44100;

    public SongWriter(Stream output, int tempo, bool stereo)
      : base(output, SampleRate, stereo, false)
    {
      _samplesPerBeat = SampleRate * 60 / tempo;
      DefaultVolume = 10000;
    }

    // -- PROPERTIES --
    /// <summary>
    /// The peak amplitude of the notes added.
    /// </summary>
    public Int16 DefaultVolume { get; set; }

    public int CurrentBeat
    {
      get { return (int)(CurrentSample / _samplesPerBeat); }
      set { CurrentSample = (long)value * _samplesPerBeat; }
    }

    // -- METHODS --
    public void AddNote(float frequency, int beats)
    {
      ThrowIfDisposed();
      long count = (long)beats * _samplesPerBeat;
      for (long i = 0; i < count; i++)
      {
        Int16 tone = (Int16)(DefaultVolume * Math.Sin(2 * Math.PI * frequency * i / SampleRate));
        Sample16Bit sample = new Sample16Bit(Header.Stereo);
        if (CurrentSample < Header.NumberOfSamples)
        {
          sample = Read();
          CurrentSample--;
        }
        Int16 left = Mix(sample.LeftChannel, tone);
        Int16 right = Mix(sample.RightChannel, tone);
        Write(Header.Stereo ? new Sample16Bit(left, right) : new Sample16Bit(left));
      }
    }

    static Int16 Mix(Int16 a, Int16 b)
    {
      return (Int16)Math.Max(Int16.MinValue, Math.Min(Int16.MaxValue, a + b));
    }

    // -- DATA MEMBERS --
    readonly int _samplesPerBeat;
  }
}
