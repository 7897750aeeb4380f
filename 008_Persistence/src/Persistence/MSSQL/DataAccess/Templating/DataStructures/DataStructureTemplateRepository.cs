/*
 * Maps data structure templates between SQL Server stored procedures and DataStructureTemplateDTO
 * objects. Lists are selected by templateset, while single fetches and deletes go by id. Each
 * method builds a stored-procedure command on a Csla-managed connection, runs it, and turns the
 * procedure's RETURN value into either normal completion or an exception; 0 is the only code that
 * completes. Reads go through LoadDTO, which skips the audit columns for lists. Insert and update
 * share a parameter builder whose InputOutput id and timestamps are copied back into the caller's
 * DTO afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Core.Templating.DataStructures;
using CalneDor.Core.Templating.DataStructures.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating.DataStructures
{
    public class DataStructureTemplateRepository : IDataStructureTemplateRepository
    {
        /// <summary>
        /// Source of the "CalneDor" connection string, read on every GetConnectionManager call.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public DataStructureTemplateRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Rows come back in reader order as LightweightList DTOs, so their CreatedAt, CreatedBy,
        /// UpdatedAt and UpdatedBy keep their defaults; no rows gives an empty list.
        /// </summary>
        public async Task<IList<DataStructureTemplateDTO>> FetchListAsync(DataStructureTemplatesets templateset)
        {
            IList<DataStructureTemplateDTO> list = new List<DataStructureTemplateDTO>();

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDataStructureTemplateList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The templateset enum is cast to byte, so the parameter carries its
                        // numeric value, which AddWithValue types as TinyInt.
                        cmd.Parameters.AddWithValue("@DataStructureTemplatesetId", (byte) templateset);
                        AddReturnParameter(cmd);

                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                            }
                        }
                        // Read only after the reader's using block, since SqlClient sets the
                        // return value once the reader closes. Case labels match by value, not by
                        // position, so default still catches only codes other than 0, 1 and 2, and
                        // only 0 lets the method finish.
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
                // Completed only after code 0; any exception above skips it.
                ts.Complete();
            }
            return list;
        }
        /// <summary>
        /// Reads at most the first row, with every column loaded; when the procedure yields none
        /// and reports 0, the result is null.
        /// </summary>
        public async Task<DataStructureTemplateDTO> FetchAsync(int dataStructureTemplateId)
        {
            DataStructureTemplateDTO data = null;

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDataStructureTemplate_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@DataStructureTemplateId", dataStructureTemplateId);
                        AddReturnParameter(cmd);

                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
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
        /// Sends the DTO's values and, on code 0, writes the procedure's id and timestamps back
        /// into that same instance before returning it.
        /// </summary>
        public async Task<DataStructureTemplateDTO> InsertAsync(DataStructureTemplateDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDataStructureTemplate_Insert";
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
        /// <summary>
        /// Uses the same parameters as insert; code 3 is checked only here and becomes
        /// ConcurrencyException, leaving the DTO unchanged.
        /// </summary>
        public async Task<DataStructureTemplateDTO> UpdateAsync(DataStructureTemplateDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDataStructureTemplate_Update";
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
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }

            return data;
        }
        /// <summary>
        /// Deletes by id and returns nothing; codes 1 and 2 and any unlisted value throw, while 0
        /// returns normally.
        /// </summary>
        public async Task DeleteAsync(int dataStructureTemplateId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDataStructureTemplate_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@DataStructureTemplateId", dataStructureTemplateId);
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
        /// Expects the reader to be positioned on a row. The four template columns are always read,
        /// and the audit columns only for Fieldset.All, so a list row need not contain them.
        /// SafeDataReader turns database nulls into defaults such as false or an empty string.
        /// </summary>
        private DataStructureTemplateDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            var dto = new DataStructureTemplateDTO();
            dto.DataStructureTemplateId = dr.GetInt32("DataStructureTemplateId");
            dto.DataStructureTemplateName = dr.GetString("DataStructureTemplateName");
            dto.ContainsPII = dr.GetBoolean("ContainsPII");
            dto.IncludeAuditFields = dr.GetBoolean("IncludeAuditFields");
            if (fieldset == Fieldset.All)
            {
                dto.CreatedAt = dr.GetDateTime("CreatedAt");
                dto.CreatedBy = dr.GetString("CreatedBy");
                dto.UpdatedAt = dr.GetDateTime("UpdatedAt");
                dto.UpdatedBy = dr.GetString("UpdatedBy");
            }
            return dto;
        }

        private void AddInsertParametersWithValues(SqlCommand cmd, DataStructureTemplateDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, DataStructureTemplateDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DataStructureTemplateDTO data)
        {
            cmd.Parameters.AddWithValue("@DataStructureTemplateId", data.DataStructureTemplateId).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@DataStructureTemplateName", data.DataStructureTemplateName);
            cmd.Parameters.AddWithValue("@ContainsPII", data.ContainsPII);
            cmd.Parameters.AddWithValue("@IncludeAuditFields", data.IncludeAuditFields);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt).Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Runs only after code 0; each cast throws if the procedure left that output as DBNull.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, DataStructureTemplateDTO data)
        {
            data.DataStructureTemplateId = (int) cmd.Parameters["@DataStructureTemplateId"].Value;
            data.CreatedAt = (DateTime) cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime) cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Chooses which columns LoadDTO reads: FetchListAsync passes LightweightList and
        /// FetchAsync passes All.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// false makes Csla use the string as a connection string rather than a configured database
        /// name; disposing the manager in each method's using block releases it.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(
                _addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
