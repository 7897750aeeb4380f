/*
 * Maps artefact set template property rows to and from SQL Server through stored procedures, one
 * procedure per operation. The list read runs inside a transaction scope. Every call adds a
 * return-value parameter and reads it only after the command has finished. Inserts and updates
 * share one parameter builder. Identifier and timestamp parameters are input/output, so
 * `UpdateDTOForManagedFields` can copy what the procedure wrote back into the same DTO that the
 * caller passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
    public class ArtefactSetTemplatePropertyRepository : IArtefactSetTemplatePropertyRepository
    {
        /// <summary>
        /// Supplies the connection string on each call; it is the only state the repository keeps.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public ArtefactSetTemplatePropertyRepository(
            ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Returns every property row of one template, filled with all columns including the audit
        /// fields. An unknown template id yields an empty list unless the procedure reports a
        /// non-zero code.
        /// </summary>
        public async Task<IList<ArtefactSetTemplatePropertyDTO>> FetchListAsync(int artefactSetTemplateId)
        {
            IList<ArtefactSetTemplatePropertyDTO> list = new List<ArtefactSetTemplatePropertyDTO>();
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactSetTemplatePropertyList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactSetTemplateId", artefactSetTemplateId);
                        // The return parameter must be on the command before it runs, or the
                        // lookup of "@ReturnValue" below would fail.
                        AddReturnParameter(cmd);
                        // SafeDataReader turns database nulls into defaults, so a null text column
                        // arrives as an empty string instead of raising an exception.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                            while (dr.Read())
                                list.Add(LoadDTO(dr, Fieldset.All));
                        // SQL Server fills return and output parameters only once the reader is
                        // closed, which is why this read comes after the reader's using block.
                        var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        // Return-code contract shared by all procedures here: 0 is success, 1 is a
                        // database error, 2 is a wrong affected-row count, and any other value has
                        // no defined meaning.
                        if (returnValue != 0)
                        {
                            if (returnValue == 1)
                                throw new UnknownDatabaseException();
                            if (returnValue == 2)
                                throw new IncorrectRowCountException();
                            throw new UnknownReturnValueException();
                        }
                    }
                }
                // Complete is reached only when the return code is 0. An exception leaves the
                // scope uncompleted when it is disposed.
                ts.Complete();
            }

            return list;
        }

        /// <summary>
        /// Runs synchronously and opens no transaction scope of its own, so it joins whatever
        /// ambient transaction the caller has. It returns the same instance it was given, changed
        /// in place.
        /// </summary>
        public ArtefactSetTemplatePropertyDTO Insert(ArtefactSetTemplatePropertyDTO data)
        {
            using (var cn = GetConnectionManager())
            {
                using (var cmd = cn.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateProperty_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddInsertParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    if (returnValue != 0)
                    {
                        if (returnValue == 1)
                            throw new UnknownDatabaseException();
                        if (returnValue == 2)
                            throw new IncorrectRowCountException();
                        throw new UnknownReturnValueException();
                    }
                    // Managed fields are copied back only after a zero return code. On failure the
                    // DTO keeps the values the caller supplied.
                    UpdateDTOForManagedFields(cmd, data);
                }
            }

            return data;
        }

        /// <summary>
        /// Same flow as Insert, except that return code 3 maps to ConcurrencyException, which lets
        /// the procedure reject a row that has changed since it was read.
        /// </summary>
        public ArtefactSetTemplatePropertyDTO Update(ArtefactSetTemplatePropertyDTO data)
        {
            using (var cn = GetConnectionManager())
            {
                using (var cmd = cn.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateProperty_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    if (returnValue != 0)
                    {
                        if (returnValue == 1)
                            throw new UnknownDatabaseException();
                        if (returnValue == 2)
                            throw new IncorrectRowCountException();
                        if (returnValue == 3)
                            throw new ConcurrencyException();
                        throw new UnknownReturnValueException();
                    }
                    UpdateDTOForManagedFields(cmd, data);
                }
            }

            return data;
        }

        /// <summary>
        /// Deletes by id alone. A code of 2 from the procedure surfaces as
        /// IncorrectRowCountException, for example when no row matched.
        /// </summary>
        public void Delete(int artefactSetTemplatePropertyId)
        {
            using (var cn = GetConnectionManager())
            {
                using (var cmd = cn.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactSetTemplateProperty_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ArtefactSetTemplatePropertyId", artefactSetTemplatePropertyId);
                    AddReturnParameter(cmd);
                    cmd.ExecuteNonQuery();
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    if (returnValue != 0)
                    {
                        if (returnValue == 1)
                            throw new UnknownDatabaseException();
                        if (returnValue == 2)
                            throw new IncorrectRowCountException();
                        throw new UnknownReturnValueException();
                    }
                }
            }
        }

        /// <summary>
        /// Builds one DTO from the reader's current row by column name. The column names must match
        /// the procedure's result set exactly.
        /// </summary>
        private ArtefactSetTemplatePropertyDTO LoadDTO(
            SafeDataReader dr,
            Fieldset fieldset)
        {
            var data = new ArtefactSetTemplatePropertyDTO();
            data.ArtefactSetTemplatePropertyId = dr.GetInt32("ArtefactSetTemplatePropertyId");
            data.ArtefactSetTemplateId = dr.GetInt32("ArtefactSetTemplateId");
            data.PropertyName = dr.GetString("PropertyName");
            data.PropertyFriendlyName = dr.GetString("PropertyFriendlyName");
            data.PropertyDescription = dr.GetString("PropertyDescription");
            data.DefaultValueTemplate = dr.GetString("DefaultValueTemplate");
            // These two columns are read with GetValue and a string cast rather than through
            // GetString.
            data.ValidationRulesXML = (string)dr.GetValue("ValidationRulesXML");
            data.AllowedValuesXML = (string)dr.GetValue("AllowedValuesXML");
            // The editor type is stored as smallint, so it is read with GetInt16 here and written
            // with a short cast in the shared parameter builder; the two must stay in step.
            data.ArtefactSetPropertyEditorType = (ArtefactSetPropertyEditorTypes)dr.GetInt16("ArtefactSetPropertyEditorTypeId");
            data.Sequence = dr.GetInt32("Sequence");
            // Audit columns are read only for the full field set. LightweightList rows would leave
            // these properties at their defaults.
            if (fieldset == Fieldset.All)
            {
                data.CreatedAt = dr.GetDateTime("CreatedAt");
                data.CreatedBy = dr.GetString("CreatedBy");
                data.UpdatedAt = dr.GetDateTime("UpdatedAt");
                data.UpdatedBy = dr.GetString("UpdatedBy");
            }

            return data;
        }

        /// <summary>
        /// Insert and update currently send the same parameters; these two wrappers give each
        /// operation a place for its own parameters.
        /// </summary>
        private void AddInsertParametersWithValues(
            SqlCommand cmd,
            ArtefactSetTemplatePropertyDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(
            SqlCommand cmd,
            ArtefactSetTemplatePropertyDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Id, CreatedAt and UpdatedAt are InputOutput so that the procedure can both receive and
        /// overwrite them. For example, an Id sent on insert ends up holding whatever value the
        /// procedure assigned.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(
            SqlCommand cmd,
            ArtefactSetTemplatePropertyDTO data)
        {
            cmd.Parameters.AddWithValue("@ArtefactSetTemplatePropertyId", data.ArtefactSetTemplatePropertyId);
            cmd.Parameters["@ArtefactSetTemplatePropertyId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@ArtefactSetTemplateId", data.ArtefactSetTemplateId);
            cmd.Parameters.AddWithValue("@PropertyName", data.PropertyName);
            cmd.Parameters.AddWithValue("@PropertyFriendlyName", data.PropertyFriendlyName);
            cmd.Parameters.AddWithValue("@PropertyDescription", data.PropertyDescription);
            cmd.Parameters.AddWithValue("@DefaultValueTemplate", data.DefaultValueTemplate);
            cmd.Parameters.AddWithValue("@ValidationRulesXML", data.ValidationRulesXML);
            cmd.Parameters.AddWithValue("@AllowedValuesXML", data.AllowedValuesXML);
            cmd.Parameters.AddWithValue("@ArtefactSetPropertyEditorTypeId", (short)data.ArtefactSetPropertyEditorType);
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
        /// Must run only after a successful execute, because it casts the output values directly; a
        /// DBNull would make the casts throw.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactSetTemplatePropertyDTO data)
        {
            data.ArtefactSetTemplatePropertyId = (int)cmd.Parameters["@ArtefactSetTemplatePropertyId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        /// <summary>
        /// Adds the Int return-value slot that every caller checks after execution.
        /// </summary>
        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Passing false to Csla's GetManager means the argument is the connection string itself
        /// rather than a configuration key. Csla reuses one open connection per string within the
        /// current context.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }

        /// <summary>
        /// Selects how many columns LoadDTO reads; All includes the audit columns.
        /// </summary>
        private enum Fieldset : byte
        {
            All = 0,
            LightweightList = 1
        }
    }
}
