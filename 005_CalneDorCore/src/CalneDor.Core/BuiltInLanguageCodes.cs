/*
 * Holds the string codes that identify the built-in C# and T-SQL languages.
 */
namespace CalneDor.Core
{
  public static class BuiltInLanguageCodes
  {
    public const string CSharp = "CSHARP";
    public const string TSQL = "MSSQL";
  }
}
