/*
 * Failures take small values from 0 and Success is int.MaxValue. The later names are aliases of
 * those values, so AllOk equals Connectable.
 */
namespace CalneDor.Core.Configuration
{
  public enum DatastoreConnectionTestResults
  {
    UnknownFailure = 0,
    ExecutionException = 1,
    WrongDatastore = 2,
    CouldNotDetermineVersion = 3,
    InsufficientVersion = 4,
    Success = int.MaxValue,

    AllOk = Success,
    Connectable = Success,
    IncorrectDatabase = WrongDatastore,
    NoVersionDetected = CouldNotDetermineVersion,
    UnsupportedVersion = InsufficientVersion
  }
}
