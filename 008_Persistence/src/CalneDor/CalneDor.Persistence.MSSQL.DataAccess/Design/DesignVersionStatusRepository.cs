/*
 * Reads and writes design version status rows through SQL Server stored procedures. Each public
 * method opens a CSLA connection manager and builds a stored-procedure command with an integer
 * return parameter. It then runs the command and turns the procedure's return code into either
 * success or a typed exception. The two fetches run inside a transaction scope and map reader rows
 * into DTOs with LoadDTO. Insert and update send the whole DTO through shared parameter helpers.
 * On success they copy the server-set key and timestamps back into the same DTO object they
 * return.
 */
using CalneDor.Core.Design.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using Csla.Data;
using System.Transactions;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    public class DesignVersionStatusRepository : IDesignVersionStatusRepository
    {
        /// <summary>
        /// Passed to LoadDTO to say which column set a caller wants: FetchListAsync passes
        /// LightweightList and FetchAsync passes All.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// Gives the connection string; GetConnectionManager asks it for the "CalneDor" entry on
        /// every call.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public DesignVersionStatusRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        public async Task<IList<DesignVersionStatusDTO>> FetchListAsync()
        {
            IList<DesignVersionStatusDTO> list = new List<DesignVersionStatusDTO>();
            // The scope is completed only after the return code is checked as 0. A throw leaves it
            // through using-disposal without Complete.
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                // Disposing the manager at the end of the block releases the connection; every
                // command below must finish inside it.
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDesignVersionStatusList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        AddReturnParameter(cmd);
                        // SafeDataReader turns NULL columns into default values such as empty
                        // strings, 0, false or DateTime.MinValue, so LoadDTO does not throw on
                        // NULLs.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            // A procedure that returns no rows yields an empty list, not null, as
                            // long as the return code is 0.
                            while (dr.Read())
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                        }
                        // SqlClient fills return and output parameters only once the data reader
                        // is closed, so this read has to stay after the reader's using block.
                        int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        // The procedure's return codes mean 0 = success, 1 =
                        // UnknownDatabaseException, 2 = IncorrectRowCountException, and anything
                        // else, for example 7, = UnknownReturnValueException. Listing default
                        // before case 0 does not change matching.
                        switch (returnValue)
                        {
                            case 1:
                                throw new UnknownDatabaseException();
                            case 2:
                                throw new IncorrectRowCountException();
                            default:
                                throw new UnknownReturnValueException();
                            case 0:
                                break;
                        }
                    }
                }
                ts.Complete();
            }
            // The list is built before the code check; a non-zero code throws, so the caller never
            // gets a partial list.
            return list;
        }

        public async Task<DesignVersionStatusDTO> FetchAsync(short designVersionStatusId)
        {
            DesignVersionStatusDTO data = null;
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDesignVersionStatus_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@DesignVersionStatusId", designVersionStatusId);
                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            // Only the first row is mapped. With no row and return code 0 the
                            // method returns null, so callers must allow for a missing status.
                            if (dr.Read())
                                data = LoadDTO(dr, Fieldset.All);
                        }
                        int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        switch (returnValue)
                        {
                            case 1:
                                throw new UnknownDatabaseException();
                            case 2:
                                throw new IncorrectRowCountException();
                            default:
                                throw new UnknownReturnValueException();
                            case 0:
                                break;
                        }
                    }
                }
                ts.Complete();
            }
            return data;
        }

        public async Task<DesignVersionStatusDTO> InsertAsync(DesignVersionStatusDTO data)
        {
            // The write methods open no transaction scope of their own, unlike the fetches.
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesignVersionStatus_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddInsertParametersWithValues(cmd, data);
                    // ExecuteNonQuery opens no reader, so the return and output parameters can be
                    // read as soon as it completes.
                    await cmd.ExecuteNonQueryAsync();
                    int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            throw new UnknownReturnValueException();
                        case 0:
                            // Only code 0 reaches this step. The caller's DTO instance is changed
                            // in place and then returned, so caller and result are the same
                            // object.
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }
            return data;
        }

        public async Task<DesignVersionStatusDTO> UpdateAsync(DesignVersionStatusDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesignVersionStatus_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        // Only the update path maps code 3, to ConcurrencyException. The current
                        // UpdatedAt goes out as an input/output parameter alongside the other
                        // values.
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

        public async Task DeleteAsync(short designVersionStatusId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesignVersionStatus_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DesignVersionStatusId", designVersionStatusId);
                    AddReturnParameter(cmd);
                    await cmd.ExecuteNonQueryAsync();
                    int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            throw new UnknownReturnValueException();
                        case 0:
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Column names must match the procedure's result set exactly. DesignVersionStatusId is
        /// read as Int16, so the column must be smallint.
        /// </summary>
        private DesignVersionStatusDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            DesignVersionStatusDTO data = new DesignVersionStatusDTO();
            data.DesignVersionStatusId = dr.GetInt16("DesignVersionStatusId");
            data.DesignVersionStatusCode = dr.GetString("DesignVersionStatusCode");
            data.DesignVersionStatusName = dr.GetString("DesignVersionStatusName");
            data.CanGenerateCode = dr.GetBoolean("CanGenerateCode");
            data.CreatedAt = dr.GetDateTime("CreatedAt");
            data.CreatedBy = dr.GetString("CreatedBy");
            data.UpdatedAt = dr.GetDateTime("UpdatedAt");
            data.UpdatedBy = dr.GetString("UpdatedBy");

            return data;
        }

        /// <summary>
        /// Insert and update currently send the same parameter set, both built by
        /// AddSharedInsertUpdateParametersWithValues.
        /// </summary>
        private void AddInsertParametersWithValues(SqlCommand cmd, DesignVersionStatusDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, DesignVersionStatusDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// The id, CreatedAt and UpdatedAt are input/output so the procedure can send back the
        /// generated key and the server timestamps. The other values are input only. The return
        /// parameter is added last, once per command.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DesignVersionStatusDTO data)
        {
            cmd.Parameters.AddWithValue("@DesignVersionStatusId", data.DesignVersionStatusId);
            cmd.Parameters["@DesignVersionStatusId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@DesignVersionStatusCode", data.DesignVersionStatusCode);
            cmd.Parameters.AddWithValue("@DesignVersionStatusName", data.DesignVersionStatusName);
            cmd.Parameters.AddWithValue("@CanGenerateCode", data.CanGenerateCode);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

            AddReturnParameter(cmd);
        }

        /// <summary>
        /// These are unboxing casts, so each value must come back as exactly Int16 or DateTime. For
        /// example, an id sent as short 0 on insert comes back as, say, short 12 and is stored in
        /// the DTO.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, DesignVersionStatusDTO data)
        {
            data.DesignVersionStatusId = (short)cmd.Parameters["@DesignVersionStatusId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// The false argument tells CSLA the string is a connection string rather than a
        /// configuration entry name.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
