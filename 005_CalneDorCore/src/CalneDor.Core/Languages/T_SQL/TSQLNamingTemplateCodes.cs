/*
 * Holds T-SQL naming template codes, one for each stored procedure kind (fetch list, fetch,
 * insert, update and delete), all sharing one prefix.
 */
namespace CalneDor.Core.Languages.T_SQL
{
  public static class TSQLNamingTemplateCodes
  {
    public const string FetchListStoredProcedure = "MSSQLNT:SP_FETCH_LIST";
    public const string FetchStoredProcedure = "MSSQLNT:SP_FETCH";
    public const string InsertStoredProcedure = "MSSQLNT:SP_INSERT";
    public const string UpdateStoredProcedure = "MSSQLNT:SP_UPDATE";
    public const string DeleteStoredProcedure = "MSSQLNT:SP_DELETE";
  }
}
