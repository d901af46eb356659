/*
 * Reads and writes 16-bit samples through the base WaveWriter's reader, writer and header. It
 * moves one value per sample in mono and two in stereo, as the header's Stereo flag says. If a
 * transfer throws, the stream position is put back, so the next call starts where the failed one
 * did.
 */
using System.IO;

namespace DRAROTIX.Audio
{
  public class WaveWriter16Bit : WaveWriter
  {
    public WaveWriter16Bit(Stream output, int sampleRate, bool stereo)
      : base(output, sampleRate, 16, stereo, true)
    { }

    public WaveWriter16Bit(Stream output, int sampleRate, bool stereo, bool closeUnderlyingStream)
      : base(output, sampleRate, 16, stereo, closeUnderlyingStream)
    { }

    public Sample16Bit Read()
    {
      ThrowIfDisposed();
      long oldPos = Reader.BaseStream.Position;
      try
      {
        if (Header.Stereo)
          return new Sample16Bit(Reader.ReadInt16(), Reader.ReadInt16());
        else
          return new Sample16Bit(Reader.ReadInt16());
      }
      catch
      {
        Reader.BaseStream.Position = oldPos;
        throw;
      }
    }

    public void Write(Sample16Bit sample)
    {
      ThrowIfDisposed();
      long oldPos = Writer.BaseStream.Position;
      try
      {
        // In mono only the left value is written, so the right value of a stereo sample is
        // dropped.
        Writer.Write(sample.LeftChannel);
        if (Header.Stereo)
          Writer.Write(sample.RightChannel);
      }
      catch
      {
        Writer.BaseStream.Position = oldPos;
        throw;
      }
      finally
      {
        // This runs even after a failure. It raises the header's sample count only when
        // CurrentSample has moved past it.
        if (CurrentSample > Header.NumberOfSamples)
          Header.NumberOfSamples = CurrentSample;
      }
    }
  }
}
