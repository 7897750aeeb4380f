/*
 * Turns a connection test result into a sentence for display. Each failure value maps to its own
 * message and Success maps to a confirmation. Any other value, such as an integer cast to the
 * enum, throws ArgumentOutOfRangeException.
 */
using System;

namespace CalneDor.Core.Configuration
{
  public static class DatastoreConnectionTestResultExtensions
  {
    public static string ToExplanatoryMessage(this DatastoreConnectionTestResults testResult)
    {
      switch (testResult)
      {
        case DatastoreConnectionTestResults.UnknownFailure:
          return "Failed to connect to the data store; the reason for the failure is unknown.";
        case DatastoreConnectionTestResults.ExecutionException:
          return "Failed to connect to the data store; an exception occurred during the attempt.";
        case DatastoreConnectionTestResults.CouldNotDetermineVersion:
          return "Failed to connect to the data store; the version of the data store could not be determined. This may indicate it is too old.";
        case DatastoreConnectionTestResults.InsufficientVersion:
          return "Failed to connect to the data store; the version of the data store is below the minimum version we can support.";
        case DatastoreConnectionTestResults.WrongDatastore:
          return "Failed to connect to the data store; the connection was made to the wrong data store.";
      }

      // A new enum member with no case here makes the method throw for that member.
      if (testResult == DatastoreConnectionTestResults.Success)
      {
        return "The connection attempt succeeded.";
      }

      throw new ArgumentOutOfRangeException($"Logic error; unknown test result '{testResult}' returned from connection test!");
    }
  }
}
