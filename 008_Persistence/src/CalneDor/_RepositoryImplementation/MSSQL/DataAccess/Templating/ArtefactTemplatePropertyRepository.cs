/*
 * Loads and saves the properties belonging to one artefact template, calling SQL Server stored
 * procedures. FetchListAsync returns every property row for a given template id through LoadDTO.
 * Insert and Update run synchronously, share one parameter builder, and copy the
 * procedure-assigned id and timestamps back into the DTO. Each call checks the procedure's integer
 * return code and turns it into success or a typed exception. No delete or single fetch is offered
 * here.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Csla;
using Csla.Data;
using System.Transactions;
using CalneDor.Core;
using CalneDor.Core.Templating.DataAccess;
using System.Collections.Generic;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
    /// <summary>
    /// ArtefactTemplateProperty Repository
    /// </summary>
    public class ArtefactTemplatePropertyRepository : IArtefactTemplatePropertyRepository
    {
        /// <summary>
        /// Supplies the "CalneDor" connection string used by GetConnectionManager.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;
	public ArtefactTemplatePropertyRepository(ConnectionAddressManager addressManager)
	{
		_addressManager = addressManager;
	}

        /// <summary>
        /// Fetches the List
        /// </summary>
        /// <param name="artefactTemplateId">Id of the owning artefact template</param>
        public async Task<IList<ArtefactTemplatePropertyDTO>> FetchListAsync(int artefactTemplateId)
        {
            // Empty list, never null, when the template has no properties.
            IList<ArtefactTemplatePropertyDTO> list = new List<ArtefactTemplatePropertyDTO>();
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactTemplatePropertyList_Fetch";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        // Filters the list to the given template; the procedure decides what an
                        // unknown id returns.
                        cmd.Parameters.AddWithValue("@ArtefactTemplateId", artefactTemplateId);
                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                // LoadDTO here reads the full column set for every row, including
                                // audit fields.
                                list.Add(LoadDTO(dr, Fieldset.All));
                            }
                        }
                        // Read only after the reader is disposed, because ADO.NET populates the
                        // return parameter when the reader closes.
                        var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        switch (returnValue)
                        {
                            case 1:
                                throw new UnknownDatabaseException();
                            case 2:
                                throw new IncorrectRowCountException();
                            case 0:
                                // do nothing
                                break;
                            default:
                                throw new UnknownReturnValueException();
                        }
                    }
                }
                // Reached only when the return code was 0; any exception above skips it.
                ts.Complete();
            }
            return list;
        }

        /// <summary>
        /// Inserts the object data into the database.
        /// </summary>
        /// <param name="data">Database object</param>
        public ArtefactTemplatePropertyDTO Insert(ArtefactTemplatePropertyDTO data)
        {
            // Insert and Update are synchronous and block on the database call, and they create no
            // transaction scope of their own.
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateProperty_Insert";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    // Also registers "@ReturnValue", which the switch below depends on.
                    AddInsertParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    // 0 is success, 1 is UnknownDatabaseException, 2 is
                    // IncorrectRowCountException, any other code is UnknownReturnValueException.
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        case 0:
                            // do nothing
                            break;
                        default:
                            throw new UnknownReturnValueException();
                    }
                    // update data with any changes made by SP code
                    UpdateDTOForManagedFields(cmd, data);
                }
            }
            // The caller's DTO is mutated and returned, now holding the procedure-assigned id and
            // timestamps.
            return data;
        }

        /// <summary>
        /// Updates the object data in the database.
        /// </summary>
        /// <param name="data">Database object</param>
        public ArtefactTemplatePropertyDTO Update(ArtefactTemplatePropertyDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateProperty_Update";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        // Only the update maps code 3 to ConcurrencyException.
                        case 3:
                            throw new ConcurrencyException();
                        case 0:
                            // do nothing
                            break;
                        default:
                            throw new UnknownReturnValueException();
                    }
                    // update data with any changes made by SP code
                    UpdateDTOForManagedFields(cmd, data);
                }
            }
            return data;
        }

        /// <summary>
        /// Reads every column on each call; unlike the helper type repository, the fieldset
        /// argument changes nothing here.
        /// </summary>
        private ArtefactTemplatePropertyDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            ArtefactTemplatePropertyDTO data = new ArtefactTemplatePropertyDTO();
            data.ArtefactTemplatePropertyId = dr.GetInt32("ArtefactTemplatePropertyId");
            data.ArtefactTemplateId = dr.GetInt32("ArtefactTemplateId");
            data.PropertyName = dr.GetString("PropertyName");
            data.PropertyFriendlyName = dr.GetString("PropertyFriendlyName");
            data.PropertyDecription = dr.GetString("PropertyDecription");
            data.DefaultValueTemplate = dr.GetString("DefaultValueTemplate");
            // These two columns are read as objects and converted with ToString.
            data.ValidationRulesXML = dr.GetValue("ValidationRulesXML").ToString();
            data.AllowedValuesXML = dr.GetValue("AllowedValuesXML").ToString();
            // The column is read as a 16-bit integer and cast to the enum, so the stored number
            // must match an ArtefactPropertyEditorTypes value.
            data.ArtefactPropertyEditorType = (ArtefactPropertyEditorTypes)dr.GetInt16("ArtefactPropertyEditorTypeId");
            data.Sequence = dr.GetInt32("Sequence");
            data.IsActive = dr.GetBoolean("IsActive");
            data.CreatedAt = dr.GetDateTime("CreatedAt");
            data.CreatedBy = dr.GetString("CreatedBy");
            data.UpdatedAt = dr.GetDateTime("UpdatedAt");
            data.UpdatedBy = dr.GetString("UpdatedBy");
            return data;
        }

        private void AddInsertParametersWithValues(SqlCommand cmd, ArtefactTemplatePropertyDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplatePropertyDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Shared by insert and update, so both procedures must accept the same parameter names.
        /// The id, CreatedAt and UpdatedAt parameters are InputOutput so the values the procedure
        /// sets can be read back afterwards.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplatePropertyDTO data)
        {
            // inputoutput named parameter to avoid changing SP signatures
            cmd.Parameters.AddWithValue("@ArtefactTemplatePropertyId", data.ArtefactTemplatePropertyId);
            // Without InputOutput the id read back after execution would be only the value sent
            // in.
            cmd.Parameters["@ArtefactTemplatePropertyId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@ArtefactTemplateId", data.ArtefactTemplateId);
            cmd.Parameters.AddWithValue("@PropertyName", data.PropertyName);
            cmd.Parameters.AddWithValue("@PropertyFriendlyName", data.PropertyFriendlyName);
            cmd.Parameters.AddWithValue("@PropertyDecription", data.PropertyDecription);
            cmd.Parameters.AddWithValue("@DefaultValueTemplate", data.DefaultValueTemplate);
            cmd.Parameters.AddWithValue("@ValidationRulesXML", data.ValidationRulesXML);
            cmd.Parameters.AddWithValue("@AllowedValuesXML", data.AllowedValuesXML);
            cmd.Parameters.AddWithValue("@ArtefactPropertyEditorTypeId", data.ArtefactPropertyEditorType);
            cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
            cmd.Parameters.AddWithValue("@IsActive", data.IsActive);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Runs only after a 0 return code; the casts throw if the procedure leaves any of the
        /// three values as a database null.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactTemplatePropertyDTO data)
        {
            data.ArtefactTemplatePropertyId = (int)cmd.Parameters["@ArtefactTemplatePropertyId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        /// <summary>
        /// Adds the parameter that receives the procedure's integer return code.
        /// </summary>
        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            // Passing false makes CSLA use the argument as a connection string rather than look it
            // up as a configuration name.
            return Csla.Data.ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }

        /// <summary>
        /// Column-set selector passed to LoadDTO, which in this class reads the same columns
        /// whatever value it is given.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }
    }
}
