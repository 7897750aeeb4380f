/*
 * Holds string codes for naming templates shared across languages: the DTO type, the repository
 * interface type, the EF Core model type and the DbSet property name.
 */
namespace CalneDor.Core
{
  public static class CommonNamingTemplateCodes
  {
    public const string DTOType = "CNTC_DTO_TYPE";
    public const string RepositoryInterfaceType = "CNTC_REPOSITORYINTERFACE_TYPE";
    public const string EfCoreModelType = "CNTC_EFCORE_MODEL_TYPE";
    public const string EfCoreDBSetPropertyName = "CNTC_EFCORE_DBSET_PROPERTY_NAME";
  }
}
