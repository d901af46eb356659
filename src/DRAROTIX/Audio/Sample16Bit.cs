/*
 * Holds one 16-bit audio sample as a left value, a right value and a stereo flag that is fixed at
 * construction. In mono mode, each channel setter writes both fields, so the two channels stay
 * equal. Equality and the == and != operators compare both channels and the flag.
 */
using System;

namespace DRAROTIX.Audio
{
  public struct Sample16Bit : IEquatable<Sample16Bit>
  {
    public Sample16Bit(Int16 monoChannel)
    {
      _leftChannel = monoChannel;
      _rightChannel = monoChannel;
      _stereo = false;
    }

    public Sample16Bit(Int16 leftChannel, Int16 rightChannel)
    {
      _leftChannel = leftChannel;
      _rightChannel = rightChannel;
      _stereo = true;
    }

    /// <summary>
    /// Makes a silent sample in the chosen mode. The parameterless default value is also silent,
    /// and it is mono.
    /// </summary>
    public Sample16Bit(bool stereo)
    {
      _leftChannel = 0;
      _rightChannel = 0;
      _stereo = stereo;
    }

    // -- PROPERTIES --
    public Int16 LeftChannel
    {
      get { return _leftChannel; }
      set 
      {
        _leftChannel = value;
        if (!_stereo)
          _rightChannel = value;
      }
    }

    public Int16 RightChannel
    {
      get { return _rightChannel; }
      set 
      {
        _rightChannel = value;
        if (!_stereo)
          _leftChannel = value;
      }
    }

    public bool Stereo
    {
      get { return _stereo; }
    }

    // -- OVERRIDES --
    public override bool Equals(object obj)
    {
      return ((obj is Sample16Bit) && (Equals((Sample16Bit)obj)));
    }

    public override int GetHashCode()
    {
      // The left value fills the upper 16 bits and the right value the lower: left 1 and right 2
      // give 0x00010002. The flag is not hashed, so a mono and a stereo sample with the same
      // values share a hash.
      int lChl = _leftChannel;
      int rChl = _rightChannel;
      return((lChl << 16) | rChl);
    }

    public bool Equals(Sample16Bit other)
    {
      return ( this._leftChannel == other.LeftChannel &&
               this._rightChannel == other.RightChannel &&
               this._stereo == other.Stereo);
    }

    // -- OPERATORS --
    public static bool operator ==(Sample16Bit a, Sample16Bit b)
    {
      return a.Equals(b);
    }

    public static bool operator !=(Sample16Bit a, Sample16Bit b)
    {
      return (!a.Equals(b));
    }

    // -- DATA MEMBERS --
    Int16 _leftChannel;
    Int16 _rightChannel;
    readonly bool _stereo;
	}
}
