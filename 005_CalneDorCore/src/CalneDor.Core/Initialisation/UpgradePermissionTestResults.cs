/*
 * Byte results of an upgrade permission test. SufficientPermissions is 255, and OK and Pass share
 * that value.
 */
namespace CalneDor.Core.Initialisation
{
  public enum UpgradePermissionTestResults : byte
  {
    UnableToConnect = 0,
    InsufficientPermissions = 1,
    SufficientPermissions = 255,

    CannotConnect = UnableToConnect,
    OK = SufficientPermissions,
    Pass = SufficientPermissions
  }
}
