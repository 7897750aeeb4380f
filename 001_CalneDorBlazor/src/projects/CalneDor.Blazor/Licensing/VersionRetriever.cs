/*
 * Reads the executing assembly's version once and caches it statically, so every later call
 * returns the same VersionInfo.
 */
using System.Reflection;

namespace CalneDor.Blazor.Licensing {

  internal static class VersionRetriever {

    internal static VersionInfo GetVersionInfo() {
      // Locking keeps concurrent first callers from building separate instances.
      lock (_lookupLock) {
        if (_versionInfo == null) {
          _versionInfo = ExtractVersionInfo();
        }
      }

      return _versionInfo;
    }

    private static VersionInfo ExtractVersionInfo() {
      Assembly assembly = Assembly.GetExecutingAssembly();
      int major = assembly.GetName().Version.Major;
      int minor = assembly.GetName().Version.Minor;
      int patch = assembly.GetName().Version.Build;

      return new VersionInfo(major, minor, patch);
    }

    private static VersionInfo _versionInfo = null;
    private static object _lookupLock = new object();
  }

}
