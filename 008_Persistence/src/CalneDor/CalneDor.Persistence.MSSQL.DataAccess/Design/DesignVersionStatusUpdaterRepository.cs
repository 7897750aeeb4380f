/*
 * Changes the status of one design version through the spDesignVersion_UpdateStatus stored
 * procedure. It sends the version id, the new status id and the current UpdatedAt/UpdatedBy, then
 * maps the return code to success or a typed exception. On success it writes the server's
 * UpdatedAt into the DTO and marks it as succeeded before returning the same object.
 */
using CalneDor.Core.Design.DataAccess;
using System;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using Csla.Data;
using System.Transactions;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    public class DesignVersionStatusUpdaterRepository : IDesignVersionStatusUpdaterRepository
    {
        private readonly ConnectionAddressManager _addressManager;

        public DesignVersionStatusUpdaterRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        public async Task<DesignVersionStatusUpdaterDTO> UpdateStatusAsync(DesignVersionStatusUpdaterDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesignVersion_UpdateStatus";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    // 0 is success, 1 is UnknownDatabaseException, 2 is IncorrectRowCountException
                    // and 3 is ConcurrencyException. Any other value is
                    // UnknownReturnValueException.
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        case 3:
                            throw new ConcurrencyException();
                        default:
                            throw new UnknownReturnValueException();
                        case 0:
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Only UpdatedAt is input/output. The ids and UpdatedBy are input only, so the DTO's ids
        /// are never overwritten from the server.
        /// </summary>
        private void AddUpdateParametersWithValues(SqlCommand cmd, DesignVersionStatusUpdaterDTO data)
        {
            cmd.Parameters.AddWithValue("@DesignVersionId", data.DesignVersionId);
            cmd.Parameters.AddWithValue("@DesignVersionStatusId", data.DesignVersionStatusId);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

            AddReturnParameter(cmd);
        }

        private void UpdateDTOForManagedFields(SqlCommand cmd, DesignVersionStatusUpdaterDTO data)
        {
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
            // Success is set only on the code-0 path. Every other code throws before this step,
            // leaving Success unchanged on the DTO.
            data.Success = true;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
