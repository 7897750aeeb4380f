/*
 * Reads and writes design-tag rows, each linking a DesignId to a TagId, through SQL Server stored
 * procedures. Only the list fetch is asynchronous and runs inside a TransactionScopeFactory scope;
 * insert, update and delete run synchronously with no scope. Every command gets @ReturnValue from
 * AddReturnParameter and reads it after execution: 0 is success, 1, 2 and, on update, 3 map to
 * specific exceptions, and any other value throws UnknownReturnValueException. Insert and update
 * share one parameter builder whose id and timestamp parameters are input-output, and on success
 * UpdateDTOForManagedFields copies those three values back onto the DTO that is returned.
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

    public class DesignTagRepository : IDesignTagRepository
    {
        /// <summary>
        /// The only state is the address manager; each call builds its own command.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public DesignTagRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        #region Data Access

        /// <summary>
        /// Returns every tag link of one design with all columns read; no rows gives an empty list,
        /// not null.
        /// </summary>
        public async Task<IList<DesignTagDTO>> FetchListAsync(int designId)
        {
            IList<DesignTagDTO> list = new List<DesignTagDTO>();
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDesignTagList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@DesignId", designId);

                        AddReturnParameter(cmd);
                        // SafeDataReader turns database nulls into default values so that
                        // LoadDTO's typed reads do not throw on them.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                list.Add(LoadDTO(dr, Fieldset.All));
                            }
                        }
                        // Read after the reader's using block, because the return parameter is
                        // filled only once the reader is closed.
                        var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        // For example, code 2 throws IncorrectRowCountException before ts.Complete
                        // runs, so the scope is left incomplete and no list is returned.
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
            return list;
        }


        /// <summary>
        /// Synchronous. The DTO passed in is changed in place and returned, and nothing is written
        /// back to it unless the return code is 0.
        /// </summary>
        public DesignTagDTO Insert(DesignTagDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesignTag_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;

                    AddInsertParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();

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
        /// Code 3 raises ConcurrencyException. On success the same UpdateDTOForManagedFields as
        /// insert runs, so DesignTagId and CreatedAt are overwritten from the procedure's output as
        /// well as UpdatedAt.
        /// </summary>
        public DesignTagDTO Update(DesignTagDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesignTag_Update";
                    cmd.CommandType = CommandType.StoredProcedure;

                    AddUpdateParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();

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
                                UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }
            return data;
        }


        /// <summary>
        /// Deletes one link by its own id, not by design or tag, and signals success only by not
        /// throwing.
        /// </summary>
        public void Delete(int designTagId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDesignTag_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DesignTagId", designTagId);

                    AddReturnParameter(cmd);
                    cmd.ExecuteNonQuery();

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
        /// Selects how many columns LoadDTO reads; every call in this class passes All.
        /// </summary>
        enum Fieldset : byte { All, LightweightList }

        private DesignTagDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            var data = new DesignTagDTO()
            {
                DesignTagId = dr.GetInt32("DesignTagId"),
                DesignId = dr.GetInt32("DesignId"),
                TagId = dr.GetInt32("TagId"),
            };
            // With All the reader must also expose CreatedAt, CreatedBy, UpdatedAt and UpdatedBy;
            // otherwise those fields keep their defaults.
            if (fieldset == Fieldset.All)
            {
                data.CreatedAt = dr.GetDateTime("CreatedAt");
                data.CreatedBy = dr.GetString("CreatedBy");
                data.UpdatedAt = dr.GetDateTime("UpdatedAt");
                data.UpdatedBy = dr.GetString("UpdatedBy");
            }
            return data;
        }

        private void AddInsertParametersWithValues(SqlCommand cmd, DesignTagDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, DesignTagDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DesignTagDTO data)
        {
            cmd.Parameters.AddWithValue("@DesignTagId", data.DesignTagId);
            cmd.Parameters["@DesignTagId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@DesignId", data.DesignId);
            cmd.Parameters.AddWithValue("@TagId", data.TagId);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Shared by insert and update. The casts need the procedure to leave non-null values in
        /// all three parameters; a DBNull would throw InvalidCastException.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, DesignTagDTO data)
        {
            data.DesignTagId = (int)cmd.Parameters["@DesignTagId"].Value;
            data.CreatedAt = (System.DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (System.DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Looks up the connection string stored under "DBName"; false makes CSLA treat the
        /// argument as a full connection string rather than a configuration name.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("DBName"), false);
        }

        #endregion
    }
}
