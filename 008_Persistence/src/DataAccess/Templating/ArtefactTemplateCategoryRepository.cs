/*
 * Provides create, read, update and delete for artefact template categories, each done by one
 * stored procedure on SQL Server. The two reads run inside a transaction scope from
 * TransactionScopeFactory and map rows with LoadDTO, using a lighter column set for the list. The
 * writes fill parameters through AddSharedInsertUpdateParametersWithValues, execute, translate the
 * procedure's return code, and on success copy the id and timestamps assigned by the procedure
 * back into the same DTO they were given. A parent id of 0 stands for no parent in both
 * directions: it is written as NULL, and a NULL read back becomes 0.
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
    public class ArtefactTemplateCategoryRepository : IArtefactTemplateCategoryRepository
    {
        private readonly ConnectionAddressManager _addressManager;

        public ArtefactTemplateCategoryRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Rows are mapped with the lightweight fieldset, so CreatedAt, CreatedBy, UpdatedAt and
        /// UpdatedBy stay at their default values on listed items. A result with no rows gives an
        /// empty list, never null.
        /// </summary>
        public async Task<IList<ArtefactTemplateCategoryDTO>> FetchListAsync()
        {
            IList<ArtefactTemplateCategoryDTO> list = new List<ArtefactTemplateCategoryDTO>();

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactTemplateCategoryList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        AddReturnParameter(cmd);

                        // The reader must be closed before @ReturnValue is read, since SqlClient
                        // only populates return parameters after the reader closes; the using
                        // block ends before the switch for that reason.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                            }
                        }
                        // Code 0 succeeds, 1 throws UnknownDatabaseException, 2 throws
                        // IncorrectRowCountException, and any other value throws
                        // UnknownReturnValueException.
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
                // Reached only when the return code is 0; any exception above leaves the scope
                // uncompleted when it is disposed.
                ts.Complete();
            }
            return list;
        }
        /// <summary>
        /// Uses the full fieldset, so audit columns are included; returns null if no row matches
        /// while the procedure still reports 0.
        /// </summary>
        public async Task<ArtefactTemplateCategoryDTO> FetchAsync(int artefactTemplateCategoryId)
        {
            ArtefactTemplateCategoryDTO data = null;

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactTemplateCategory_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactTemplateCategoryId", artefactTemplateCategoryId);
                        AddReturnParameter(cmd);

                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            if (dr.Read())
                            {
                                // With several rows only the first is mapped.
                                data = LoadDTO(dr, Fieldset.All);
                            }
                        }
                        // Same return-code mapping as FetchListAsync; the reader has already been
                        // closed so the value is available.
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
            return data;
        }
        /// <summary>
        /// Unlike the reads, no transaction scope is created here, so the command runs under
        /// whatever transaction context the caller has. The DTO passed in is modified in place and
        /// the same instance is returned.
        /// </summary>
        public async Task<ArtefactTemplateCategoryDTO> InsertAsync(ArtefactTemplateCategoryDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateCategory_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // This adds the id and both timestamps as input-output parameters, so the
                    // procedure can send back the values it assigned, plus the @ReturnValue
                    // parameter the switch reads.
                    AddInsertParametersWithValues(cmd, data);

                    await cmd.ExecuteNonQueryAsync();
                    switch ((int) cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            throw new UnknownReturnValueException();
                        case 0:
                            // Managed fields are copied only on success; for example an id sent as
                            // 0 that the procedure sets to 42 leaves
                            // data.ArtefactTemplateCategoryId at 42, with CreatedAt and UpdatedAt
                            // taken from the procedure as well.
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }

            return data;
        }
        /// <summary>
        /// Follows the same flow as InsertAsync with the update procedure, except that return code
        /// 3 is mapped to ConcurrencyException; in the other methods 3 falls into the default case.
        /// </summary>
        public async Task<ArtefactTemplateCategoryDTO> UpdateAsync(ArtefactTemplateCategoryDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateCategory_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);

                    await cmd.ExecuteNonQueryAsync();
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
                            // wrote, not the ones it sent.
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }

            return data;
        }
        /// <summary>
        /// Returns nothing on code 0 and throws for any other code; 3 is not special-cased here and
        /// ends as UnknownReturnValueException.
        /// </summary>
        public async Task DeleteAsync(int artefactTemplateCategoryId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateCategory_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ArtefactTemplateCategoryId", artefactTemplateCategoryId);
                    AddReturnParameter(cmd);

                    await cmd.ExecuteNonQueryAsync();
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
        /// The eight leading columns are read for both fieldsets and the four audit columns only
        /// for Fieldset.All, so the list procedure need not return them. A NULL parent id reads
        /// back as 0 through SafeDataReader, matching the 0-to-NULL rule used when writing.
        /// </summary>
        private ArtefactTemplateCategoryDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            var dto = new ArtefactTemplateCategoryDTO();
            dto.ArtefactTemplateCategoryId = dr.GetInt32("ArtefactTemplateCategoryId");
            dto.ArtefactTemplateCategoryCode = dr.GetString("ArtefactTemplateCategoryCode");
            dto.ArtefactTemplateCategoryName = dr.GetString("ArtefactTemplateCategoryName");
            dto.CodeGenTemplateSourceId = dr.GetInt32("CodeGenTemplateSourceId");
            dto.ParentArtefactTemplateCategoryId = dr.GetInt32("ParentArtefactTemplateCategoryId");
            dto.IsActive = dr.GetBoolean("IsActive");
            dto.IsEnabled = dr.GetBoolean("IsEnabled");
            dto.Sequence = dr.GetInt32("Sequence");
            if (fieldset == Fieldset.All)
            {
                dto.CreatedAt = dr.GetDateTime("CreatedAt");
                dto.CreatedBy = dr.GetString("CreatedBy");
                dto.UpdatedAt = dr.GetDateTime("UpdatedAt");
                dto.UpdatedBy = dr.GetString("UpdatedBy");
            }
            return dto;
        }

        /// <summary>
        /// Adds the parameters required to insert an instance object.
        /// </summary>
        /// <param name="cmd">
        /// The Command Object to which the parameters are to be added.
        /// </param>
        /// <param name="data">
        /// The ArtefactTemplateCategoryDTO object whose data is used.
        /// </param>
        private void AddInsertParametersWithValues(SqlCommand cmd, ArtefactTemplateCategoryDTO data)
        {
            // Insert and update send an identical parameter set, so the procedure name alone
            // decides which operation runs.
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }
        /// <summary>
        /// Adds the parameters required to update an instance object.
        /// </summary>
        /// <param name="cmd">
        /// The Command Object to which the parameters are to be added.
        /// </param>
        /// <param name="data">
        /// The ArtefactTemplateCategoryDTO object whose data is used.
        /// </param>
        private void AddUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplateCategoryDTO data)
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
        /// The ArtefactTemplateCategoryDTO object whose data is used.
        /// </param>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplateCategoryDTO data)
        {
            // Sent as input-output: on insert the value passed in is replaced by the id the
            // procedure returns, and UpdateDTOForManagedFields reads it back.
            cmd.Parameters.AddWithValue("@ArtefactTemplateCategoryId", data.ArtefactTemplateCategoryId).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@ArtefactTemplateCategoryCode", data.ArtefactTemplateCategoryCode);
            cmd.Parameters.AddWithValue("@ArtefactTemplateCategoryName", data.ArtefactTemplateCategoryName);
            cmd.Parameters.AddWithValue("@CodeGenTemplateSourceId", data.CodeGenTemplateSourceId);
            // A parent id of 0 means no parent and is sent as SQL NULL; the explicit Int type is
            // given because DBNull.Value carries no type from which SqlClient could infer one.
            if (data.ParentArtefactTemplateCategoryId == 0)
                cmd.Parameters.Add("@ParentArtefactTemplateCategoryId", SqlDbType.Int).Value = DBNull.Value;
            else
                cmd.Parameters.AddWithValue("@ParentArtefactTemplateCategoryId", data.ParentArtefactTemplateCategoryId);
            cmd.Parameters.AddWithValue("@IsActive", data.IsActive);
            cmd.Parameters.AddWithValue("@IsEnabled", data.IsEnabled);
            cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
            // Both timestamps are input-output so the values set by the procedure can be read back
            // after execution.
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            // Without this parameter the callers' switch could not find @ReturnValue in the
            // collection.
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Updates the managed fields.
        /// </summary>
        /// <param name="cmd">
        /// The command object with the parameters.
        /// </param>
        /// <param name="data">
        /// The ArtefactTemplateCategoryDTO object whose fields are to be updated.
        /// </param> 
        private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactTemplateCategoryDTO data)
        {
            // The casts require the procedure to leave all three output parameters non-null and of
            // the matching SQL types.
            data.ArtefactTemplateCategoryId = (int) cmd.Parameters["@ArtefactTemplateCategoryId"].Value;
            data.CreatedAt = (DateTime) cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime) cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            // The fully qualified names refer to the same types imported at the top of the file.
            cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Chooses how many columns LoadDTO reads: All for the single fetch and LightweightList for
        /// the list fetch.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// The false flag makes CSLA use the looked-up value directly as the connection string.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(
                _addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
