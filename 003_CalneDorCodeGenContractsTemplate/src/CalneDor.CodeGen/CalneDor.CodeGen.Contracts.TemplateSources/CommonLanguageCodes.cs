/*
 * Language code strings; the TSQL constant holds the value MSSQL.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  public static class CommonLanguageCodes
  {
    public const string CSharp = "CSHARP";
    public const string TSQL = "MSSQL";
  }
}
