/*
 * Selects whether a version change increments the major number or the minor number.
 */
namespace CalneDor.Core.Design
{
  public enum VersionIncrementTypes : byte
  {
    Major = 1,
    Minor = 2
  }
}
