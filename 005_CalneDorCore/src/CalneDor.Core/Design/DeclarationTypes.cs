/*
 * Numbers declaration kinds in spaced ranges, for example Authentication as 11 and Authorisation
 * as 12.
 */
namespace CalneDor.Core.Design
{
  public enum DeclarationTypes : short
  {
    Requirements = 1,
    Authentication = 11,
    Authorisation = 12,
    SecurityCategorisation = 21,
    DataRetentionPolicy = 31
  }
}
