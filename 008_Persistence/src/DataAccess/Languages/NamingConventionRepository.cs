/*
 * Reads and writes naming-convention rows through SQL Server stored procedures, converting between
 * reader rows or command parameters and NamingConventionDTO objects. Each public method gets a
 * connection from GetConnectionManager and creates a stored-procedure command with an integer
 * return-value parameter. After running the command, it maps the procedure's return code: 0 is
 * success, 1 and 2 become specific exceptions, 3 becomes ConcurrencyException for updates only,
 * and any other code becomes UnknownReturnValueException. The two reads run inside a scope from
 * TransactionScopeFactory that is completed only when the code is 0. Insert and update send the
 * whole DTO and copy the database-set id and timestamps back into the same object before returning
 * it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Languages
{
    /// <summary>
    /// Defines a NamingConvention
    /// </summary>
    public class NamingConventionRepository : INamingConventionRepository
    {
        #region Data Access

        /// <summary>
        /// Loads a NamingConventionDTO collection item from the database.
        /// </summary>
        public async Task<IList<NamingConventionDTO>> FetchListAsync()
        {
            var list = new List<NamingConventionDTO>();
            // ts.Complete below is reached only on return code 0, because every other code throws
            // first, so the scope is disposed without being completed.
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spNamingConventionList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Added before execution so the procedure's RETURN value has a parameter
                        // to land in; the switch below finds it by the name "@ReturnValue".
                        AddReturnParameter(cmd);
                        // CSLA's SafeDataReader wraps the raw reader so that database nulls come
                        // back as default values. Every row is mapped, and an empty result still
                        // returns an empty list when the code is 0.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                            while (dr.Read())
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                        // The return value is read only after the reader's using block has ended,
                        // because ADO.NET fills return and output parameters once the reader is
                        // closed; while rows are still open it would not yet hold the procedure's
                        // code.
                        switch ((int)cmd.Parameters["@ReturnValue"].Value)
                        {
                            case 0:
                                break;
                            case 1:
                                throw new UnknownDatabaseException();
                            case 2:
                                throw new IncorrectRowCountException();
                            default:
                                throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }
            return list;
        }

        /// <summary>
        /// Loads a(n).
        /// </summary>
        public async Task<NamingConventionDTO> FetchAsync(short namingConventionId)
        {
            // Stays null when the procedure returns no row, so an unknown id gives the caller null
            // rather than an exception as long as the code is 0.
            NamingConventionDTO data = null;
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spNamingConvention_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@NamingConventionId", namingConventionId);
                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                            if (dr.Read())
                                data = LoadDTO(dr, Fieldset.All);
                        switch ((int)cmd.Parameters["@ReturnValue"].Value)
                        {
                            case 0:
                                break;
                            case 1:
                                throw new UnknownDatabaseException();
                            case 2:
                                throw new IncorrectRowCountException();
                            default:
                                throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }
            return data;
        }

        /// <summary>
        /// Inserts a(n).
        /// </summary>
        public async Task<NamingConventionDTO> InsertAsync(NamingConventionDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spNamingConvention_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Adds every column parameter together with the return-value parameter, so no
                    // separate AddReturnParameter call is needed here.
                    AddInsertParametersWithValues(cmd, data);
                    // The insert returns no rows; its results come back only through the return
                    // value and the InputOutput parameters.
                    await cmd.ExecuteNonQueryAsync();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            // The id and timestamps are copied back only on success; on any other
                            // code the DTO keeps the values it was passed with and an exception is
                            // thrown.
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            throw new UnknownReturnValueException();
                    }
                }
            }
            // The same instance that was passed in is returned, now carrying the values the
            // procedure wrote back.
            return data;
        }

        /// <summary>
        /// Updates a(n).
        /// </summary>
        public async Task<NamingConventionDTO> UpdateAsync(NamingConventionDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spNamingConvention_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        case 3:
                            // Only the update recognises code 3 and maps it to
                            // ConcurrencyException; in the insert and delete switches a 3 falls to
                            // UnknownReturnValueException.
                            throw new ConcurrencyException();
                        default:
                            throw new UnknownReturnValueException();
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Deletes a(n).
        /// </summary>
        public async Task DeleteAsync(short namingConventionId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spNamingConvention_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Only the key and the return-value parameter are sent; a delete needs no
                    // other columns.
                    cmd.Parameters.AddWithValue("@NamingConventionId", namingConventionId);
                    AddReturnParameter(cmd);
                    await cmd.ExecuteNonQueryAsync();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            // Returns straight from the switch, since a delete has no data to hand
                            // back.
                            return;
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            throw new UnknownReturnValueException();
                    }
                }
            }
        }

        #endregion

        #region Support Code

        /// <summary>
        /// Loads a NamingConventionDTO
        /// </summary>
        private NamingConventionDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            // Copies six columns by name into a new DTO; the reader's column names must match
            // these strings, and NamingConventionId must be a smallint to suit GetInt16.
            var data = new NamingConventionDTO();
            data.NamingConventionId = dr.GetInt16("NamingConventionId");
            data.NamingConventionName = dr.GetString("NamingConventionName");
            data.CreatedAt = dr.GetDateTime("CreatedAt");
            data.CreatedBy = dr.GetString("CreatedBy");
            data.UpdatedAt = dr.GetDateTime("UpdatedAt");
            data.UpdatedBy = dr.GetString("UpdatedBy");
            return data;
        }

        /// <summary>
        /// Adds the insert data parameters
        /// </summary>
        private void AddInsertParametersWithValues(SqlCommand cmd, NamingConventionDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Adds the update data parameters
        /// </summary>
        private void AddUpdateParametersWithValues(SqlCommand cmd, NamingConventionDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Adds the shared INSERT/UPDATE parameters
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, NamingConventionDTO data)
        {
            // The id is InputOutput so the procedure can leave a key in it; whatever value the
            // parameter holds after execution is read back by UpdateDTOForManagedFields.
            cmd.Parameters.AddWithValue("@NamingConventionId", data.NamingConventionId);
            cmd.Parameters["@NamingConventionId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@NamingConventionName", data.NamingConventionName);
            // CreatedAt and UpdatedAt are InputOutput as well, while CreatedBy and UpdatedBy are
            // input only and are never copied back.
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            // Attached last so that every insert or update command carries the "@ReturnValue"
            // parameter the callers' switch statements index.
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Updates the data in the <see cref="NamingConventionDTO"/> after it's been written to the database.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, NamingConventionDTO data)
        {
            // Must run after execution. The casts expect the procedure to leave a smallint id and
            // datetime values, matching the types sent in: a short id makes AddWithValue infer
            // smallint.
            data.NamingConventionId = (short)cmd.Parameters["@NamingConventionId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        /// <summary>
        /// Adds the standard Return Value parameter to the command and sets its Direction.
        /// </summary>
        private void AddReturnParameter(SqlCommand cmd)
        {
            // Every command shares this parameter, and its name must stay "@ReturnValue" because
            // each switch looks it up by that string.
            cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Get the ConnectionManager
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            // The false argument tells CSLA's GetManager that the string is a full connection
            // string rather than a configured name. The string is looked up under the key
            // "CalneDor", and each caller disposes the manager in a using block.
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }

        /// <summary>
        /// Defines the columns returned from the database
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// Handles connection strings
        /// </summary>
        public NamingConventionRepository(ConnectionAddressManager addressManager)
        {
            // Kept so GetConnectionManager can ask for the connection string on every call.
            _addressManager = addressManager;
        }
        private readonly ConnectionAddressManager _addressManager;

        #endregion
    }
}
