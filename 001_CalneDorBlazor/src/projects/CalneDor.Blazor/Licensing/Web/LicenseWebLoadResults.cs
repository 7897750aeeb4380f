/*
 * Outcome of a web license load. The parameterless constructor means failure, and the License
 * constructor sets IsLoaded.
 */
namespace CalneDor.Blazor.Licensing {

  internal class LicenseWebLoadResults {

    internal LicenseWebLoadResults() {}

    internal LicenseWebLoadResults(License license) {
      License = license;

      IsLoaded = true;
    }

    internal bool IsLoaded { get; private set; } = false;
    internal License License { get; private set; }
  }

}
