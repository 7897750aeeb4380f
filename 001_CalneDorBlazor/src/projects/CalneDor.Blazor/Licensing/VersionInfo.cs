/*
 * Three version numbers, set once in the constructor and read-only from outside, used by license
 * checks.
 */
namespace CalneDor.Blazor.Licensing {

  internal class VersionInfo {

    public VersionInfo(int majorVersion, int minorVersion, int patchVersion) {
      MajorVersion = majorVersion;
      MinorVersion = minorVersion;
      PatchVersion = patchVersion;
    }

    public int MajorVersion { get; private set; }
    public int MinorVersion { get; private set; }
    public int PatchVersion { get; private set; }
  }

}
