/*
 * Holds five string keys, one per operation from fetch to execute, and all of them share the same
 * "Authorisation:" prefix.
 */
namespace CalneDor.Core
{
  public static class AuthorisationPropertyNames
  {
    public const string Fetch = "Authorisation:Fetch";
    public const string Create = "Authorisation:Create";
    public const string Edit = "Authorisation:Edit";
    public const string Delete = "Authorisation:Delete";
    public const string Execute = "Authorisation:Execute";
  }
}
