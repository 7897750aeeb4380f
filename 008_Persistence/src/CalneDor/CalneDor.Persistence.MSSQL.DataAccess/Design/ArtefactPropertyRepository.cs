/*
 * Reads and writes artefact property rows through stored procedures on the database named by the
 * "CalneDor" connection string. Each public method gets a CSLA connection manager, builds a
 * stored-procedure command and runs it. It then switches on the procedure's integer return value:
 * 0 lets the method finish, 1 and 2 (and 3 in Update) throw specific exceptions, and any other
 * value throws UnknownReturnValueException. FetchListAsync maps each result row to a DTO through
 * LoadDTO inside a transaction scope. Insert and Update send the DTO's fields through one shared
 * parameter builder and, on success, copy the id and both timestamps back from InputOutput
 * parameters.
 */
using CalneDor.Core;
using CalneDor.Core.Design.DataAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using Csla.Data;
using System.Transactions;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    /// <summary>
    /// Holds no per-call state beyond the address manager; every method builds and disposes its own
    /// command.
    /// </summary>
    public class ArtefactPropertyRepository : IArtefactPropertyRepository
    {
        /// <summary>
        /// Column-set selector that the fetch method hands to LoadDTO.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// Supplies the connection string that GetConnectionManager resolves on every call.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public ArtefactPropertyRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Returns the rows the list procedure yields for artefactId, in reader order. An empty
        /// result with return code 0 gives an empty list, not null.
        /// </summary>
        public async Task<IList<ArtefactPropertyDTO>> FetchListAsync(int artefactId)
        {
            IList<ArtefactPropertyDTO> list = new List<ArtefactPropertyDTO>();
            // ts.Complete is reached only when the return code is 0, so any exception from the
            // switch disposes the scope uncompleted.
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactPropertyList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactId", artefactId);
                        // Must be added before execution so the procedure's RETURN value has a
                        // parameter to land in.
                        AddReturnParameter(cmd);
                        // SafeDataReader hands back default values (empty string, 0,
                        // DateTime.MinValue) for database NULLs instead of throwing.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                                list.Add(LoadDTO(dr, Fieldset.All));
                        }
                        // Read only after the reader's using block has closed it: SqlClient fills
                        // return and output parameters once the reader is closed. Read earlier,
                        // the value is null and the int cast throws.
                        int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        // Case order does not matter in C#, so the default placed before case 0
                        // still catches only values other than 0, 1 and 2. For example, a return
                        // of 5 throws UnknownReturnValueException even when rows were read.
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
            return list;
        }

        /// <summary>
        /// Synchronous. On return code 0 the same DTO instance is returned, with its id, CreatedAt
        /// and UpdatedAt overwritten by the values left in the output parameters.
        /// </summary>
        public ArtefactPropertyDTO Insert(ArtefactPropertyDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactProperty_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddInsertParametersWithValues(cmd, data);
                    // The affected-row count is discarded; success is judged only by the return
                    // value.
                    cmd.ExecuteNonQuery();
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
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Follows the same flow as Insert, and also maps return code 3 to ConcurrencyException.
        /// The DTO's current UpdatedAt goes in as input, and the value the procedure leaves in that
        /// parameter replaces it on success.
        /// </summary>
        public ArtefactPropertyDTO Update(ArtefactPropertyDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactProperty_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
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
        /// Sends only the id and the return parameter. Failure surfaces only as an exception from
        /// the switch, since nothing is returned.
        /// </summary>
        public void Delete(int artefactPropertyId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactProperty_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ArtefactPropertyId", artefactPropertyId);
                    AddReturnParameter(cmd);
                    cmd.ExecuteNonQuery();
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
        /// Reads columns by name, so the procedure's result set must contain every name used here;
        /// an absent name throws from the reader.
        /// </summary>
        private ArtefactPropertyDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            ArtefactPropertyDTO data = new ArtefactPropertyDTO();
            data.ArtefactPropertyId = dr.GetInt32("ArtefactPropertyId");
            data.ArtefactId = dr.GetInt32("ArtefactId");
            data.ArtefactTemplatePropertyId = dr.GetInt32("ArtefactTemplatePropertyId");
            data.ArtefactPropertyName = dr.GetString("ArtefactPropertyName");
            data.ArtefactPropertyFriendlyName = dr.GetString("ArtefactPropertyFriendlyName");
            data.ArtefactPropertyDescription = dr.GetString("ArtefactPropertyDescription");
            data.ValidationRulesXML = dr.GetString("ValidationRulesXML");
            // The column is read as a 16-bit integer and cast directly to the enum. A number with
            // no matching member stays as a bare value rather than failing.
            data.ArtefactPropertyEditorType = (ArtefactPropertyEditorTypes)dr.GetInt16("ArtefactPropertyEditorTypeId");
            data.ArtefactPropertyValue = dr.GetString("ArtefactPropertyValue");
            data.CreatedAt = dr.GetDateTime("CreatedAt");
            data.CreatedBy = dr.GetString("CreatedBy");
            data.UpdatedAt = dr.GetDateTime("UpdatedAt");
            data.UpdatedBy = dr.GetString("UpdatedBy");

            return data;
        }

        /// <summary>
        /// Delegates entirely to the shared builder, so Insert and Update currently send identical
        /// parameter lists.
        /// </summary>
        private void AddInsertParametersWithValues(SqlCommand cmd, ArtefactPropertyDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, ArtefactPropertyDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Adds one parameter per writable column, then the return parameter. Id, CreatedAt and
        /// UpdatedAt are InputOutput so UpdateDTOForManagedFields can read the procedure's values
        /// back. AddWithValue infers each SQL type from the CLR value. SqlClient treats a parameter
        /// whose Value is a null string as omitted rather than as SQL NULL.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, ArtefactPropertyDTO data)
        {
            cmd.Parameters.AddWithValue("@ArtefactPropertyId", data.ArtefactPropertyId);
            cmd.Parameters["@ArtefactPropertyId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@ArtefactId", data.ArtefactId);
            cmd.Parameters.AddWithValue("@ArtefactTemplatePropertyId", data.ArtefactTemplatePropertyId);
            cmd.Parameters.AddWithValue("@ArtefactPropertyValue", data.ArtefactPropertyValue);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

            // Added here so Insert and Update never add it themselves; adding it a second time
            // would duplicate the parameter name.
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Called only after return code 0. Each cast assumes the procedure left a non-NULL value;
        /// DBNull in any of the three throws InvalidCastException.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactPropertyDTO data)
        {
            data.ArtefactPropertyId = (System.Int32)cmd.Parameters["@ArtefactPropertyId"].Value;
            data.CreatedAt = (System.DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (System.DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        /// <summary>
        /// The ReturnValue direction captures the integer from the procedure's RETURN statement,
        /// which every caller switches on.
        /// </summary>
        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// CSLA's ConnectionManager shares one open connection per connection string and
        /// reference-counts it, so disposing closes the connection only when the last holder
        /// releases it. The false argument tells GetManager that the string is a full connection
        /// string, not a configuration entry name.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
