/*
 * Creates new design versions through two stored procedures: one clones an existing version and
 * the other inserts an empty one. Each public method fills its command through its own parameter
 * builder, executes it and checks @ReturnValue: 0 is success, 1 and 2 throw specific exceptions,
 * and other values throw UnknownReturnValueException. On success, the new version id and both
 * timestamps are copied from output parameters onto the DTO, Success is set, and the same DTO is
 * returned. Neither method opens a transaction scope itself.
 */
namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    using Csla.Data;
    using CalneDor.Core.Design.DataAccess;
    using System.Data;
    using System.Data.SqlClient;
    using System.Threading.Tasks;

    public class DesignVersionCreatorRepository : IDesignVersionCreatorRepository
    {
        /// <summary>
        /// The only state is the address manager used to find the connection string.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;
        public DesignVersionCreatorRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        #region Data Access

        /// <summary>
        /// Copies SourceDesignVersionId into a new version of DesignId. Success becomes true only
        /// on code 0; every other code throws, so Success is never set to false here.
        /// </summary>
        public async Task<DesignVersionCreationDTO> CreateCloneAsync(DesignVersionCreationDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesignVersion_InsertClone";
                    cmd.CommandType = CommandType.StoredProcedure;

                    // The builder runs synchronously despite its name. It must be called before
                    // execution so that the output and return parameters exist to be read
                    // afterwards.
                    AddCloneParametersWithValuesAsync(cmd, data);
                    await cmd.ExecuteNonQueryAsync();

                    // Read after ExecuteNonQueryAsync has completed, when output and return
                    // parameters hold the procedure's values.
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            if (returnValue != 0)
                                throw new UnknownReturnValueException();
                            else
                                UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }
            return data;
        }



        /// <summary>
        /// Same flow as the clone, but it calls the plain insert procedure and sends no source
        /// version.
        /// </summary>
        public async Task<EmptyDesignVersionCreationDTO> CreateEmptyAsync(EmptyDesignVersionCreationDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesignVersion_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;

                    AddInsertParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();

                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            if (returnValue != 0)
                                throw new UnknownReturnValueException();
                            else
                                UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }
            return data;
        }

        #endregion

        #region Private Methods

        private void AddCloneParametersWithValuesAsync(SqlCommand cmd, DesignVersionCreationDTO data)
        {
            cmd.Parameters.Add("@DesignVersionId", SqlDbType.Int);
            cmd.Parameters["@DesignVersionId"].Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@SourceDesignVersionId", data.SourceDesignVersionId);
            cmd.Parameters.AddWithValue("@DesignId", data.DesignId);
            cmd.Parameters.AddWithValue("@CreationReason", data.CreationReason);
            cmd.Parameters.AddWithValue("@MajorVersion", data.MajorVersion);
            cmd.Parameters.AddWithValue("@MinorVersion", data.MinorVersion);
            cmd.Parameters.AddWithValue("@DesignVersionStatusId", data.DesignVersionStatusId);
            cmd.Parameters.Add("@CreatedAt", SqlDbType.DateTime2);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.Add("@UpdatedAt", SqlDbType.DateTime2);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.CreatedBy);
            AddReturnParameter(cmd);
        }

        private void AddInsertParametersWithValues(SqlCommand cmd, EmptyDesignVersionCreationDTO data)
        {
            cmd.Parameters.Add("@DesignVersionId", SqlDbType.Int);
            cmd.Parameters["@DesignVersionId"].Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@DesignId", data.DesignId);
            cmd.Parameters.AddWithValue("@CreationReason", data.CreationReason);
            cmd.Parameters.AddWithValue("@MajorVersion", data.MajorVersion);
            cmd.Parameters.AddWithValue("@MinorVersion", data.MinorVersion);
            cmd.Parameters.AddWithValue("@DesignVersionStatusId", data.DesignVersionStatusId);
            cmd.Parameters.Add("@CreatedAt", SqlDbType.DateTime2);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.Add("@UpdatedAt", SqlDbType.DateTime2);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.Output;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.CreatedBy);
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Casting to int and DateTime requires the procedure to set all three outputs; a DBNull
        /// would throw InvalidCastException.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, DesignVersionCreationDTO data)
        {
            data.CreatedDesignVersionId = (int)cmd.Parameters["@DesignVersionId"].Value;
            data.CreatedAt = (System.DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (System.DateTime)cmd.Parameters["@UpdatedAt"].Value;
            data.Success = true;
        }

        /// <summary>
        /// The compiler picks this overload from the static type of data, so CreateEmptyAsync
        /// always reaches this one and CreateCloneAsync the other.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, EmptyDesignVersionCreationDTO data)
        {
            data.CreatedDesignVersionId = (int)cmd.Parameters["@DesignVersionId"].Value;
            data.CreatedAt = (System.DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (System.DateTime)cmd.Parameters["@UpdatedAt"].Value;
            data.Success = true;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Looks up the "CalneDor" connection string; false tells CSLA that this is a full
        /// connection string rather than a configuration name.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }

        #endregion
    }
}
