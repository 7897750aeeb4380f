/*
 * Holds a single permission name, one per SQLPermissionRepository row.
 */
namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    public class PermissionDTO
    {
        public string PermissionName { get; set; }
    }
}
