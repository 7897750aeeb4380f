namespace CalneDor.Persistence.MSSQL.DataAccess
{
    /// <summary>
    /// Names of objects in the data store.
    /// </summary>
    public static class StoreObjects
    {
        public enum Columns
        {
            DeclarationId,
            DesignVersionId,
            DeclarationTypeId,
            DeclarationText,
            CreatedAt,
            CreatedBy,
            UpdatedAt,
            UpdatedBy
        }
    }
}
