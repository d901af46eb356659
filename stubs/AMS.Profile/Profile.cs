// Stand-in for the AMS.Profile library, which no package registry serves: only the members that
// TesTone calls. Ini hands the file work on to the NuGet package ini-parser-netstandard.
namespace AMS.Profile
{
  /// <summary>
  /// Settings kept as entries in sections.
  /// </summary>
  public abstract class Profile
  {
    public abstract void SetValue(string section, string entry, object value);

    public abstract bool GetValue(string section, string entry, bool defaultValue);

    public abstract int GetValue(string section, string entry, int defaultValue);
  }
}
