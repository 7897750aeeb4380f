/*
 * Reads and writes design rows in SQL Server through stored procedures, with one command per
 * public method. Every method gets a CSLA connection manager from GetConnectionManager and builds
 * a stored-procedure command with the @ReturnValue parameter. After running it, the method maps
 * the procedure's return code to an exception, and 0 is the only success. Fetches read rows
 * through LoadDTO, which uses Fieldset to choose how many columns to read, and they run inside a
 * scope from TransactionScopeFactory that is completed only when no exception escaped. Insert and
 * update share one parameter builder whose id and timestamp parameters are input-output, and on
 * success the values written back by the procedure are copied onto the same DTO that is returned.
 */
namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    using Csla.Data;
    using CalneDor.Core.Design.DataAccess;
    using System.Collections.Generic;
    using System.Data;
    using System.Data.SqlClient;
    using System.Threading.Tasks;
    using System.Transactions;

    /// <summary>
    /// The only state is the address manager used to look up the connection string; nothing else is
    /// kept between calls.
    /// </summary>
    public class DesignRepository : IDesignRepository
    {
        private readonly ConnectionAddressManager _addressManager;

        /// <summary>
        /// The address manager is stored without a check, so a null one fails only later, when
        /// GetConnectionManager asks it for the connection string.
        /// </summary>
        public DesignRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        #region Data Access

        /// <summary>
        /// Returns the designs of one system in the lightweight shape: only DesignId, DesignName
        /// and SystemId are read, so the latest-version, date and user fields stay at their
        /// defaults. No rows gives an empty list, not null.
        /// </summary>
        public async Task<IList<DesignDTO>> FetchListAsync(int systemId, short designVersionStatusId)
        {
            IList<DesignDTO> list = new List<DesignDTO>();
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDesignList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@SystemId", systemId);

                        // A status of 0 is sent as SQL NULL instead of the number 0; for example,
                        // 0 passes NULL and 4 passes 4.
                        if (designVersionStatusId == 0)
                            cmd.Parameters.AddWithValue("@DesignVersionStatusId", System.DBNull.Value);
                        else
                            cmd.Parameters.AddWithValue("@DesignVersionStatusId", designVersionStatusId);

                        // Must be added before execution so the procedure's return code has a
                        // parameter to land in.
                        AddReturnParameter(cmd);
                        // SafeDataReader wraps the raw reader so that database nulls come back as
                        // default values instead of throwing.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                            }
                        }
                        // Read only after the reader's using block has ended, because ADO.NET
                        // fills return and output parameters when the reader is closed; inside the
                        // block the value would not yet be set.
                        var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        // Return code contract used by every method here: 0 is success, 1 and 2
                        // map to their own exceptions, and anything else, such as 7, falls to
                        // default and throws UnknownReturnValueException. A throw here skips
                        // ts.Complete, so the scope is not completed.
                        switch (returnValue)
                        {
                            case 1:
                                throw new UnknownDatabaseException();
                            case 2:
                                throw new IncorrectRowCountException();
                            default:
                                if (returnValue != 0)
                                    throw new UnknownReturnValueException();
                                break;
                        }
                    }
                }
                // Reached only after all rows are loaded and the return code was 0.
                ts.Complete();
            }
            return list;
        }


        /// <summary>
        /// Loads one design with every column. If the procedure returns no row with code 0, data
        /// stays null and null is returned; if more rows come back, only the first is read.
        /// </summary>
        public async Task<DesignDTO> FetchAsync(int designId)
        {
            DesignDTO data = null;
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDesign_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@DesignId", designId);

                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            if (dr.Read())
                            {
                                data = LoadDTO(dr, Fieldset.All);
                            }
                        }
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
                                break;
                        }
                    }
                }
                ts.Complete();
            }
            return data;
        }


        /// <summary>
        /// Unlike the fetches, this runs without a TransactionScopeFactory scope. The DTO passed in
        /// is changed in place and returned.
        /// </summary>
        public async Task<DesignDTO> InsertAsync(DesignDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesign_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;

                    // This builder also adds @ReturnValue, which is why no separate
                    // AddReturnParameter call appears here.
                    AddInsertParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();

                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        // Only code 0 copies the new id and both timestamps from the procedure
                        // into data; on any other code data keeps its input values and an
                        // exception leaves the method.
                        default:
                            if (returnValue != 0)
                                throw new UnknownReturnValueException();
                            else
                                UpdateDTOForManagedInsertFields(cmd, data);
                            break;
                    }
                }
            }
            return data;
        }


        /// <summary>
        /// Code 3 is the one case beyond insert's and raises ConcurrencyException. On success only
        /// UpdatedAt is copied back, and DesignId and CreatedAt keep the caller's values even
        /// though their parameters are input-output.
        /// </summary>
        public async Task<DesignDTO> UpdateAsync(DesignDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesign_Update";
                    cmd.CommandType = CommandType.StoredProcedure;

                    AddUpdateParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();

                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        case 3:
                            throw new ConcurrencyException();
                        default:
                            if (returnValue != 0)
                                throw new UnknownReturnValueException();
                            else
                                UpdateDTOForManagedUpdateFields(cmd, data);
                            break;
                    }
                }
            }
            return data;
        }


        /// <summary>
        /// Returns nothing; success is signalled only by the absence of an exception.
        /// </summary>
        public async Task DeleteAsync(int designId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesign_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DesignId", designId);

                    AddReturnParameter(cmd);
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
                            break;
                    }
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Chooses how much LoadDTO reads: All reads every column, while LightweightList reads only
        /// the three key columns. The reader must expose the columns named for the chosen set.
        /// </summary>
        enum Fieldset : byte { All, LightweightList }

        private DesignDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            var data = new DesignDTO()
            {
                DesignId = dr.GetInt32("DesignId"),
                DesignName = dr.GetString("DesignName"),
                SystemId = dr.GetInt32("SystemId"),
            };
            if (fieldset == Fieldset.All)
            {
                data.LatestDesignVersionId = dr.GetInt32("LatestDesignVersionId");
                data.CreatedAt = dr.GetDateTime("CreatedAt");
                data.CreatedBy = dr.GetString("CreatedBy");
                data.UpdatedAt = dr.GetDateTime("UpdatedAt");
                data.UpdatedBy = dr.GetString("UpdatedBy");
            }
            return data;
        }

        private void AddInsertParametersWithValues(SqlCommand cmd, DesignDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, DesignDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DesignDTO data)
        {
            cmd.Parameters.AddWithValue("@DesignId", data.DesignId);
            cmd.Parameters["@DesignId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@DesignName", data.DesignName);
            cmd.Parameters.AddWithValue("@SystemId", data.SystemId);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// The casts require the procedure to set all three parameters; a DBNull in any of them
        /// would make the cast throw InvalidCastException.
        /// </summary>
        private void UpdateDTOForManagedInsertFields(SqlCommand cmd, DesignDTO data)
        {
            data.DesignId = (int)cmd.Parameters["@DesignId"].Value;
            data.CreatedAt = (System.DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (System.DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void UpdateDTOForManagedUpdateFields(SqlCommand cmd, DesignDTO data)
        {
            data.UpdatedAt = (System.DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Looks up the connection string registered as "CalneDor" through the address manager. The
        /// false argument tells CSLA that this is a full connection string, not a configuration
        /// entry name, and callers dispose the manager with using.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }

        #endregion
    }
}
