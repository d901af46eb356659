using System;
using System.IO;
using System.Text;

namespace DRAROTIX.Audio
{
  /// <summary>
  /// Base of the sample writers. Keeps a RIFF/WAVE PCM header at the start of the stream and reads
  /// and writes the samples after it. Dispose writes the final header.
  /// </summary>
  public abstract class WaveWriter : IDisposable
  {
    protected WaveWriter(Stream output, int sampleRate, short bitsPerSample, bool stereo, bool closeUnderlyingStream)
    {
      _header = new WaveHeader(sampleRate, bitsPerSample, stereo);
      _closeUnderlyingStream = closeUnderlyingStream;
      _reader = new BinaryReader(output);
      _writer = new BinaryWriter(output);
      _headerStart = output.Position;
      _header.Write(_writer);
      _dataStart = output.Position;
    }

    // -- PROPERTIES --
    public WaveHeader Header
    {
      get { return _header; }
    }

    /// <summary>
    /// The index of the sample at the stream's position.
    /// </summary>
    public long CurrentSample
    {
      get { return (_writer.BaseStream.Position - _dataStart) / _header.BlockAlign; }
      set { _writer.BaseStream.Position = _dataStart + value * _header.BlockAlign; }
    }

    protected BinaryReader Reader
    {
      get { return _reader; }
    }

    protected BinaryWriter Writer
    {
      get { return _writer; }
    }

    // -- METHODS --
    protected void ThrowIfDisposed()
    {
      if (_disposed)
        throw new ObjectDisposedException(GetType().Name);
    }

    /// <summary>
    /// Writes the header with the sizes of the samples written. The stream stays open unless the
    /// writer was made to close it.
    /// </summary>
    public void Dispose()
    {
      if (_disposed)
        return;
      long oldPos = _writer.BaseStream.Position;
      _writer.BaseStream.Position = _headerStart;
      _header.Write(_writer);
      _writer.BaseStream.Position = oldPos;
      _writer.Flush();
      if (_closeUnderlyingStream)
        _writer.BaseStream.Close();
      _disposed = true;
    }

    // -- DATA MEMBERS --
    readonly WaveHeader _header;
    readonly BinaryReader _reader;
    readonly BinaryWriter _writer;
    readonly bool _closeUnderlyingStream;
    readonly long _headerStart;
    readonly long _dataStart;
    bool _disposed;
  }

  /// <summary>
  /// The format and size fields of a canonical 44-byte RIFF/WAVE PCM header.
  /// </summary>
  public class WaveHeader
  {
    public WaveHeader(int sampleRate, short bitsPerSample, bool stereo)
    {
      _sampleRate = sampleRate;
      _bitsPerSample = bitsPerSample;
      _stereo = stereo;
    }

    // -- PROPERTIES --
    public bool Stereo
    {
      get { return _stereo; }
    }

    public long NumberOfSamples { get; set; }

    public short BlockAlign
    {
      get { return (short)((_stereo ? 2 : 1) * _bitsPerSample / 8); }
    }

    // -- METHODS --
    public void Write(BinaryWriter writer)
    {
      int dataSize = (int)(NumberOfSamples * BlockAlign);
      writer.Write(Encoding.ASCII.GetBytes("RIFF"));
      writer.Write(36 + dataSize);
      writer.Write(Encoding.ASCII.GetBytes("WAVEfmt "));
      writer.Write(16);
      writer.Write((short)1);
      writer.Write((short)(_stereo ? 2 : 1));
      writer.Write(_sampleRate);
      writer.Write(_sampleRate * BlockAlign);
      writer.Write(BlockAlign);
      writer.Write(_bitsPerSample);
      writer.Write(Encoding.ASCII.GetBytes("data"));
      writer.Write(dataSize);
    }

    // -- DATA MEMBERS --
    readonly int _sampleRate;
    readonly short _bitsPerSample;
    readonly bool _stereo;
  }
}
