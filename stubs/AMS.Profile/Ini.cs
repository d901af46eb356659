// Stand-in for the AMS.Profile library's INI profile (see Profile.cs).
using System;
using System.IO;
using IniParser;
using IniParser.Model;

namespace AMS.Profile
{
  /// <summary>
  /// An INI file. SetValue creates the file when it is missing; GetValue returns the default when
  /// the file, the section or the entry is missing.
  /// </summary>
  public class Ini : Profile
  {
    public Ini(string fileName)
    {
      _fileName = fileName;
    }

    public override void SetValue(string section, string entry, object value)
    {
      IniData data = Read();
      data[section][entry] = value.ToString();
      _parser.WriteFile(_fileName, data);
    }

    public override bool GetValue(string section, string entry, bool defaultValue)
    {
      string value = GetString(section, entry);
      return value == null ? defaultValue : Convert.ToBoolean(value);
    }

    public override int GetValue(string section, string entry, int defaultValue)
    {
      string value = GetString(section, entry);
      return value == null ? defaultValue : Convert.ToInt32(value);
    }

    string GetString(string section, string entry)
    {
      return Read()[section][entry];
    }

    IniData Read()
    {
      return File.Exists(_fileName) ? _parser.ReadFile(_fileName) : new IniData();
    }

    readonly string _fileName;
    readonly FileIniDataParser _parser = new FileIniDataParser();
  }
}
