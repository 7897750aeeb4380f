/*
 * Flags for licence state. Combined members add bits, so ValidExpiring is 1+2=3 and
 * ValidDeprecated is 1+4=5. Several names are aliases, for example Error equals NotAvailable.
 */
namespace CalneDor.Core.Licensing
{
  [System.Flags]
  public enum LicenseStatuses : short
  {
    Unknown = 0,
    Valid = 1,
    Expiring = 2,
    ValidExpiring = Valid + Expiring,
    Deprecated = 4,
    ValidDeprecated = Valid + Deprecated,
    Expired = 64,
    Retired = 8192,
    NotAvailable = 16384,
    VersionValid = Valid,
    InGrace = Expiring,
    AtRiskOfExpiration = Expiring,
    NotInstalled = NotAvailable,
    Error = NotAvailable,
    CouldNotDetermineLicense = 32
  }
}
