/*
 * Stores and loads code-generation template source records through SQL Server stored procedures
 * and maps them to CodeGenTemplateSourceDTO objects. Each public method takes a connection from
 * GetConnectionManager, runs one stored-procedure command and then maps its integer return value:
 * 0 lets the result through, 1, 2 and, for update, 3 raise specific exceptions, and anything else
 * raises UnknownReturnValueException. Fetches run inside a scope from TransactionScopeFactory that
 * is completed only after that check. List fetches read a reduced column set, while single fetches
 * also read the audit columns. Insert and update send one shared parameter set and write the
 * procedure's identifier and timestamps back onto the caller's DTO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
    public class CodeGenTemplateSourceRepository : ICodeGenTemplateSourceRepository
    {
        /// <summary>
        /// Gives the connection string for every command; set once in the constructor.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public CodeGenTemplateSourceRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Each row becomes a lightweight DTO, so CreatedAt, CreatedBy, UpdatedAt and UpdatedBy
        /// stay at their defaults (null strings, DateTime.MinValue) in list results.
        /// </summary>
        public async Task<IList<CodeGenTemplateSourceDTO>> FetchListAsync()
        {
            IList<CodeGenTemplateSourceDTO> list = new List<CodeGenTemplateSourceDTO>();

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spCodeGenTemplateSourceList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        AddReturnParameter(cmd);

                        // SafeDataReader maps database nulls to defaults, for example a null
                        // SourceSubPath to an empty string.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                            }
                        }
                        // Read only after the reader's block has closed it, because SqlClient
                        // fills the ReturnValue parameter only once the reader is closed. The
                        // order of case labels does not matter in C#, so default listed before 0
                        // still catches only values other than 0, 1 and 2. A procedure that ends
                        // without a RETURN statement yields 0.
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
                // Skipped when any case throws, so the scope is then disposed without Complete.
                ts.Complete();
            }
            return list;
        }
        /// <summary>
        /// Reads with Fieldset.All, so the audit fields are filled here, unlike in the list.
        /// </summary>
        public async Task<CodeGenTemplateSourceDTO> FetchAsync(int codeGenTemplateSourceId)
        {
            CodeGenTemplateSourceDTO data = null;

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spCodeGenTemplateSource_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@CodeGenTemplateSourceId", codeGenTemplateSourceId);
                        AddReturnParameter(cmd);

                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            // Only the first row is used; no row with return code 0 gives a null
                            // result.
                            if (dr.Read())
                            {
                                data = LoadDTO(dr, Fieldset.All);
                            }
                        }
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
        /// Changes and returns the same DTO: after a 0 return, its identifier, CreatedAt and
        /// UpdatedAt hold the procedure's output values.
        /// </summary>
        public async Task<CodeGenTemplateSourceDTO> InsertAsync(CodeGenTemplateSourceDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spCodeGenTemplateSource_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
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
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }

            return data;
        }
        public async Task<CodeGenTemplateSourceDTO> UpdateAsync(CodeGenTemplateSourceDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spCodeGenTemplateSource_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);

                    await cmd.ExecuteNonQueryAsync();
                    switch ((int) cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        // Code 3 is mapped only on update; insert, fetch and delete send it to
                        // UnknownReturnValueException.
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
        public async Task DeleteAsync(int codeGenTemplateSourceId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spCodeGenTemplateSource_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@CodeGenTemplateSourceId", codeGenTemplateSourceId);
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
        /// Columns are read by name. The audit columns are read only for Fieldset.All, so a list
        /// procedure need not return them.
        /// </summary>
        private CodeGenTemplateSourceDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            var dto = new CodeGenTemplateSourceDTO();
            dto.CodeGenTemplateSourceId = dr.GetInt32("CodeGenTemplateSourceId");
            // The column must be a 16-bit integer, because the reader's typed getter does not
            // convert from a wider type.
            dto.CodeGenTemplateSourceTypeId = dr.GetInt16("CodeGenTemplateSourceTypeId");
            dto.CodeGenTemplateSourceCode = dr.GetString("CodeGenTemplateSourceCode");
            dto.SourceName = dr.GetString("SourceName");
            dto.SourcePath = dr.GetString("SourcePath");
            dto.SourceSubPath = dr.GetString("SourceSubPath");
            dto.SourceLastModifiedAt = dr.GetDateTime("SourceLastModifiedAt");
            dto.IsEnabled = dr.GetBoolean("IsEnabled");
            if (fieldset == Fieldset.All)
            {
                dto.CreatedAt = dr.GetDateTime("CreatedAt");
                dto.CreatedBy = dr.GetString("CreatedBy");
                dto.UpdatedAt = dr.GetDateTime("UpdatedAt");
                dto.UpdatedBy = dr.GetString("UpdatedBy");
            }
            return dto;
        }

        private void AddInsertParametersWithValues(SqlCommand cmd, CodeGenTemplateSourceDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, CodeGenTemplateSourceDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Insert and update share this parameter set. AddWithValue returns the new SqlParameter,
        /// so Direction can be set in the same statement; the identifier and both audit timestamps
        /// are InputOutput and come back after execution. A null string property becomes a
        /// parameter with a null Value, which SqlClient treats as not supplied rather than as SQL
        /// NULL.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, CodeGenTemplateSourceDTO data)
        {
            cmd.Parameters.AddWithValue("@CodeGenTemplateSourceId", data.CodeGenTemplateSourceId).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CodeGenTemplateSourceTypeId", data.CodeGenTemplateSourceTypeId);
            cmd.Parameters.AddWithValue("@CodeGenTemplateSourceCode", data.CodeGenTemplateSourceCode);
            cmd.Parameters.AddWithValue("@SourceName", data.SourceName);
            cmd.Parameters.AddWithValue("@SourcePath", data.SourcePath);
            cmd.Parameters.AddWithValue("@SourceSubPath", data.SourceSubPath);
            // Declared explicitly as DateTime2 with scale 7, which keeps the full 100-nanosecond
            // precision and the year-1 range of a .NET DateTime. AddWithValue would infer
            // SqlDbType.DateTime, as it does for CreatedAt and UpdatedAt.
            cmd.Parameters.Add("@SourceLastModifiedAt", SqlDbType.DateTime2, 7).Value = data.SourceLastModifiedAt;
            cmd.Parameters.AddWithValue("@IsEnabled", data.IsEnabled);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Casts the three InputOutput values back onto the DTO, so the procedure must leave each
        /// non-null; a DBNull would throw InvalidCastException. For example, an insert sent with
        /// CodeGenTemplateSourceId 0 returns with whatever id the procedure wrote, say 15.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, CodeGenTemplateSourceDTO data)
        {
            data.CodeGenTemplateSourceId = (int) cmd.Parameters["@CodeGenTemplateSourceId"].Value;
            data.CreatedAt = (DateTime) cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime) cmd.Parameters["@UpdatedAt"].Value;
        }

        /// <summary>
        /// Adds the slot for the procedure's RETURN integer. It must exist before execution, and
        /// every public method's switch reads it by this exact name.
        /// </summary>
        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// List fetches pass LightweightList to skip the audit columns, and single fetches pass
        /// All.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// Csla's ConnectionManager reuses an open connection for nested callers with the same
        /// connection string and closes it when the last holder disposes it. false means the first
        /// argument is a full connection string, not a configured name.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(
                _addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
