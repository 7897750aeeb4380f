/*
 * Serializable upgrade results. Failure is 0, Success is int.MaxValue and Successful is its alias.
 */
using System;

namespace CalneDor.Core.Initialisation
{
  [Serializable]
  public enum UpgradeOutcomes
  {
    Failure = 0,
    Success = int.MaxValue,

    Successful = Success
  }
}
