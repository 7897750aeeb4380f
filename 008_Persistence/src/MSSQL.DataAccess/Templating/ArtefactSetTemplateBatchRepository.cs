/*
 * Maps ArtefactSetTemplateBatch rows to and from ArtefactSetTemplateBatchDTO through SQL Server
 * stored procedures. Each public method opens a Csla ConnectionManager for the "DBName" connection
 * string, runs one stored-procedure command and then checks its integer return value. A return
 * value of 0 is success, 1 and 2 raise typed exceptions, 3 raises ConcurrencyException only in
 * Update, and anything else raises UnknownReturnValueException. Reads go through LoadDTO. Insert
 * and Update share one parameter builder whose InputOutput parameters bring the database's id and
 * timestamps back, and UpdateDTOForManagedFields then copies them onto the caller's DTO.
 */
using Csla.Configuration;
using CalneDor.Core.Templating.DataAccess;
using System;
using System.Data;
using System.Threading.Tasks;
using C = Csla.Data;
using SQL = System.Data.SqlClient;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
    public class ArtefactSetTemplateBatchRepository : IArtefactSetTemplateBatchRepository
    {
        /// <summary>
        /// Holds the source of the connection string for GetConnectionManager; the constructor sets
        /// it once and every call on this instance shares it.
        /// </summary>
        readonly ConnectionAddressManager _addressManager;

        public ArtefactSetTemplateBatchRepository(ConnectionAddressManager addressManager)
        {
            this._addressManager = addressManager;
        }

        /// <summary>
        /// LoadDTO reads the four audit columns only for All; for any other value they keep the
        /// DTO's defaults.
        /// </summary>
        private enum Fieldset : byte { All, LightweightList }   // An enum that declares each fieldset.  All fields should be covered in at least one fieldset.  Multiple fields may exist in multiple fieldsets.

        /// <summary>
        /// Returns every batch row the list procedure yields for one template, in reader order; no
        /// rows gives an empty list, not null.
        /// </summary>
        public async Task<System.Collections.Generic.IList<ArtefactSetTemplateBatchDTO>> FetchListAsync(int artefactSetTemplateId)
        {
            ArtefactSetTemplateBatchDTO data = null;
            System.Collections.Generic.IList<ArtefactSetTemplateBatchDTO> list = new System.Collections.Generic.List<ArtefactSetTemplateBatchDTO>();

            // The read runs inside this scope, and ts.Complete is reached only if no exception is
            // thrown first, so an error return value leaves the scope incomplete when it is
            // disposed.
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactSetTemplateBatchList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactSetTemplateId", artefactSetTemplateId);
                        AddReturnParameter(cmd);
                        // Csla's SafeDataReader turns database nulls into defaults (0, empty
                        // string, false, DateTime.MinValue), so LoadDTO never meets DBNull.
                        using (var dr = new C.SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                // Every row is loaded with Fieldset.All, so list entries carry the
                                // audit fields as well.
                                data = LoadDTO(dr, Fieldset.All);
                                list.Add(data);
                            }
                        }
                        // The return value is read only after the reader's using block has ended,
                        // because ADO.NET sets return and output parameters once the reader is
                        // closed; before that it is not yet filled in.
                        int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        switch (returnValue)
                        {
                            case 0: break;
                            case 1: throw new UnknownDatabaseException();
                            case 2: throw new IncorrectRowCountException();
                            default: throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }

            return list;
        }

        /// <summary>
        /// Keeps only the first row; when the procedure returns 0 with no row, the result is null.
        /// Unlike FetchListAsync, this read opens no transaction scope.
        /// </summary>
        public async Task<ArtefactSetTemplateBatchDTO> FetchAsync(int artefactSetTemplateBatchId)
        {
            ArtefactSetTemplateBatchDTO data = null;

            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateBatch_Fetch";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchId", artefactSetTemplateBatchId);
                    AddReturnParameter(cmd);
                    using (var dr = new C.SafeDataReader(await cmd.ExecuteReaderAsync()))
                    {
                        if (dr.Read())
                            data = LoadDTO(dr, Fieldset.All);
                    }
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0: break;
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Runs synchronously and returns the same DTO instance, updated in place with the id and
        /// timestamps the procedure wrote back. Return value 3 has no case here, so it surfaces as
        /// UnknownReturnValueException.
        /// </summary>
        public ArtefactSetTemplateBatchDTO Insert(ArtefactSetTemplateBatchDTO data)
        {

            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateBatch_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddInsertParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            {
                                // Copying only on 0 leaves the caller's DTO untouched when the
                                // insert fails.
                                UpdateDTOForManagedFields(cmd, data);
                                break;
                            }
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Follows the same flow as Insert, except that return value 3 is reported as
        /// ConcurrencyException; UpdatedAt is sent in an InputOutput parameter and replaced by
        /// whatever the procedure returns.
        /// </summary>
        public ArtefactSetTemplateBatchDTO Update(ArtefactSetTemplateBatchDTO data)
        {

            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateBatch_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            {
                                UpdateDTOForManagedFields(cmd, data);
                                break;
                            }
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        case 3: throw new ConcurrencyException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Deletes by id and touches no DTO; return value 3 is unmapped here and falls to the
        /// default case.
        /// </summary>
        public void Delete(int artefactSetTemplateBatchId)
        {

            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateBatch_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchId", artefactSetTemplateBatchId);
                    AddReturnParameter(cmd);
                    cmd.ExecuteNonQuery();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {

                        case 0: break;
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }
        }

        /// <summary>
        /// Builds a DTO from the reader's current row by column name, so the procedure's result set
        /// must include every named column, and Fieldset.All also needs the four audit columns.
        /// </summary>
        private ArtefactSetTemplateBatchDTO LoadDTO(C.SafeDataReader dr, Fieldset fieldset)
        {
            var dto = new ArtefactSetTemplateBatchDTO();

            dto.ArtefactSetTemplateBatchId = dr.GetInt32("ArtefactSetTemplateBatchId");
            dto.ArtefactSetTemplateBatchCode = dr.GetString("ArtefactSetTemplateBatchCode");
            dto.ArtefactSetTemplateBatchName = dr.GetString("ArtefactSetTemplateBatchName");
            dto.ArtefactSetTemplateBatchDescription = dr.GetString("ArtefactSetTemplateBatchDescription");
            dto.ArtefactSetTemplateId = dr.GetInt32("ArtefactSetTemplateId");
            dto.RequiresParent = dr.GetBoolean("RequiresParent");
            dto.RequiresDataStructure = dr.GetBoolean("RequiresDataStructure");
            dto.IsActive = dr.GetBoolean("IsActive");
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
        /// Insert and update send identical parameters: both delegate to the shared builder, which
        /// includes the id.
        /// </summary>
        private void AddInsertParametersWithValues(SQL.SqlCommand cmd, ArtefactSetTemplateBatchDTO data)
        {

            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SQL.SqlCommand cmd, ArtefactSetTemplateBatchDTO data)
        {

            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Sends every DTO field. The id, CreatedAt and UpdatedAt are InputOutput, so whatever the
        /// procedure assigns to them can be read back after execution; for a new DTO the id sent is
        /// simply what it holds, for example 0. The builder also adds the return parameter, so
        /// Insert and Update do not call AddReturnParameter themselves.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SQL.SqlCommand cmd, ArtefactSetTemplateBatchDTO data)
        {
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchId", data.ArtefactSetTemplateBatchId);
            cmd.Parameters["@ArtefactSetTemplateBatchId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchCode", data.ArtefactSetTemplateBatchCode);
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchName", data.ArtefactSetTemplateBatchName);
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchDescription", data.ArtefactSetTemplateBatchDescription);
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateId", data.ArtefactSetTemplateId);
            cmd.Parameters.AddWithValue("@RequiresParent", data.RequiresParent);
            cmd.Parameters.AddWithValue("@RequiresDataStructure", data.RequiresDataStructure);
            cmd.Parameters.AddWithValue("@IsActive", data.IsActive);
            cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Reads the three InputOutput parameters back after a successful call. It depends on the
        /// shared builder having declared them, and the casts expect int and DateTime values.
        /// </summary>
        private void UpdateDTOForManagedFields(SQL.SqlCommand cmd, ArtefactSetTemplateBatchDTO data)
        {
            data.ArtefactSetTemplateBatchId = (int)cmd.Parameters["@ArtefactSetTemplateBatchId"].Value; ;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SQL.SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Passing false tells Csla the first argument is a connection string rather than a
        /// configuration entry name. Csla reuses an open connection for the same string within the
        /// current context, and disposing the manager releases this caller's use of it.
        /// </summary>
        private C.ConnectionManager<SQL.SqlConnection> GetConnectionManager()
        {
            return C.ConnectionManager<SQL.SqlConnection>
              .GetManager(this._addressManager.GetDBConnectionString("DBName"), false);
        }
    }
}
