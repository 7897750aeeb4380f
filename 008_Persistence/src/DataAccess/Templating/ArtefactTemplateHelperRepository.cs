/*
 * Provides listing, insert, update and delete for artefact template helpers, each backed by a
 * stored procedure on SQL Server. The list fetch is asynchronous and runs inside a transaction
 * scope, while Insert, Update and Delete are synchronous and open no scope of their own. Every
 * operation reads the procedure's return code and throws on anything but 0. Insert and update
 * share one parameter builder and, on success, copy the id and timestamps assigned by the
 * procedure back into the DTO they were given. The connection string is requested under the name
 * "DBName".
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
    public class ArtefactTemplateHelperRepository : IArtefactTemplateHelperRepository
    {
        private readonly ConnectionAddressManager _addressManager;

        public ArtefactTemplateHelperRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Each row is mapped with all seven columns, audit fields included; no matching rows gives
        /// an empty list.
        /// </summary>
        public async Task<IList<ArtefactTemplateHelperDTO>> FetchListAsync(int artefactTemplateId)
        {
            IList<ArtefactTemplateHelperDTO> list = new List<ArtefactTemplateHelperDTO>();

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactTemplateHelperList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactTemplateId", artefactTemplateId);
                        AddReturnParameter(cmd);

                        // The reader is closed before the return code is read, since SqlClient
                        // sets return parameters only once the reader has closed.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                list.Add(LoadDTO(dr, Fieldset.All));
                            }
                        }
                        // Code 0 succeeds, 1 and 2 throw specific exceptions, and anything else
                        // throws UnknownReturnValueException before the scope can be completed.
                        switch ((int) cmd.Parameters["@ReturnValue"].Value)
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
            return list;
        }
        /// <summary>
        /// Runs synchronously and blocks the calling thread until the procedure returns; no
        /// transaction scope is opened here. On success the DTO passed in receives the assigned id
        /// and stored timestamps and is returned as the same instance.
        /// </summary>
        public ArtefactTemplateHelperDTO Insert(ArtefactTemplateHelperDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateHelper_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddInsertParametersWithValues(cmd, data);

                    // @ReturnValue is only populated once this call has finished executing.
                    cmd.ExecuteNonQuery();
                    switch ((int) cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            throw new UnknownReturnValueException();
                        case 0:
                            // For example, a helper sent with id 0 that the procedure inserts as
                            // 17 comes back with ArtefactTemplateHelperId set to 17, and CreatedAt
                            // and UpdatedAt set to the procedure's values.
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }

            return data;
        }
        /// <summary>
        /// Same steps as Insert with the update procedure; return code 3 alone is mapped to
        /// ConcurrencyException, while in Insert and Delete it falls into the default case.
        /// </summary>
        public ArtefactTemplateHelperDTO Update(ArtefactTemplateHelperDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateHelper_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);

                    cmd.ExecuteNonQuery();
                    switch ((int) cmd.Parameters["@ReturnValue"].Value)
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
                            // After success the caller's DTO holds the timestamps the procedure
                            // wrote rather than the ones it sent.
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }

            return data;
        }
        /// <summary>
        /// Synchronous, and returns nothing on code 0; any other code throws, and 3 is not
        /// special-cased here.
        /// </summary>
        public void Delete(int artefactTemplateHelperId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateHelper_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ArtefactTemplateHelperId", artefactTemplateHelperId);
                    AddReturnParameter(cmd);

                    cmd.ExecuteNonQuery();
                    switch ((int) cmd.Parameters["@ReturnValue"].Value)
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
        /// Ignores the fieldset and always reads all seven columns, so listed helpers carry their
        /// audit data; SafeDataReader turns NULL text into empty strings.
        /// </summary>
        private ArtefactTemplateHelperDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            return new ArtefactTemplateHelperDTO
            {
                ArtefactTemplateHelperId = dr.GetInt32("ArtefactTemplateHelperId"),
                ArtefactTemplateId = dr.GetInt32("ArtefactTemplateId"),
                ArtefactTemplateHelperTypeId = dr.GetInt32("ArtefactTemplateHelperTypeId"),
                CreatedAt = dr.GetDateTime("CreatedAt"),
                CreatedBy = dr.GetString("CreatedBy"),
                UpdatedAt = dr.GetDateTime("UpdatedAt"),
                UpdatedBy = dr.GetString("UpdatedBy")
            };
        }

        /// <summary>
        /// Adds the parameters required to insert an instance object.
        /// </summary>
        /// <param name="cmd">
        /// The Command Object to which the parameters are to be added.
        /// </param>
        /// <param name="data">
        /// The ArtefactTemplateHelperDTO object whose data is used.
        /// </param>
        private void AddInsertParametersWithValues(SqlCommand cmd, ArtefactTemplateHelperDTO data)
        {
            // Insert and update send the same parameters; only the procedure name distinguishes
            // them.
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }
        /// <summary>
        /// Adds the parameters required to update an instance object.
        /// </summary>
        /// <param name="cmd">
        /// The Command Object to which the parameters are to be added.
        /// </param>
        /// <param name="data">
        /// The ArtefactTemplateHelperDTO object whose data is used.
        /// </param>
        private void AddUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplateHelperDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }
        /// <summary>
        /// Adds the parameters shared by both insert and update.
        /// </summary>
        /// <param name="cmd">
        /// The Command Object to which the parameters are to be added.
        /// </param>
        /// <param name="data">
        /// The ArtefactTemplateHelperDTO object whose data is used.
        /// </param>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplateHelperDTO data)
        {
            // Input-output, so on insert the incoming id is replaced by the one the procedure
            // assigns and is read back by UpdateDTOForManagedFields.
            cmd.Parameters.AddWithValue("@ArtefactTemplateHelperId", data.ArtefactTemplateHelperId).Direction =
                ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@ArtefactTemplateId", data.ArtefactTemplateId);
            cmd.Parameters.AddWithValue("@ArtefactTemplateHelperTypeId", data.ArtefactTemplateHelperTypeId);
            // The two timestamps are input-output for the same reason, letting the procedure
            // return the values it stored.
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            // Needed so the callers' switch can find @ReturnValue.
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Updates the managed fields.
        /// </summary>
        /// <param name="cmd">
        /// The command object with the parameters.
        /// </param>
        /// <param name="data">
        /// The ArtefactTemplateHelperDTO object whose fields are to be updated.
        /// </param> 
        private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactTemplateHelperDTO data)
        {
            // The casts require the procedure to set the id and both timestamps to non-null values
            // of the matching types.
            data.ArtefactTemplateHelperId = (int) cmd.Parameters["@ArtefactTemplateHelperId"].Value;
            data.CreatedAt = (DateTime) cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime) cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Both values exist, but this class only ever passes All.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// Looks up the connection string registered under "DBName"; the false flag makes CSLA use
        /// the result directly as the connection string rather than as a configuration name.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(
                _addressManager.GetDBConnectionString("DBName"), false);
        }
    }

}
