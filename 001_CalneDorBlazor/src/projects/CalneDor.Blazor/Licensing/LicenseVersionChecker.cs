/*
 * Accepts a license only when its major and minor versions equal this assembly's; patch is
 * ignored.
 */
namespace CalneDor.Blazor.Licensing {

  internal static class LicenseVersionChecker {

    internal static bool IsValidForCurrentVersion(License license) {
      VersionInfo versionInfo = VersionRetriever.GetVersionInfo();

      return license.MajorVersion == versionInfo.MajorVersion &&
        license.MinorVersion == versionInfo.MinorVersion;
    }
  }

}
