/*
 * Reads and writes artefact template helper type rows in SQL Server, calling one stored procedure
 * per operation. Each public method opens a CSLA connection manager, builds a stored-procedure
 * command, registers a "@ReturnValue" parameter and runs the command. It then turns the
 * procedure's return code into success or a typed exception. Fetches pass each row through
 * LoadDTO, which picks its columns by Fieldset. Insert and update share one parameter builder, and
 * afterwards copy the procedure-set id and timestamps back into the caller's DTO.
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
    /// Template Helper Repository
    /// </summary>
    public class ArtefactTemplateHelperTypeRepository : IArtefactTemplateHelperTypeRepository
    {
        /// <summary>
        /// Source of the connection string; GetConnectionManager asks it for the "CalneDor" entry
        /// each time a connection manager is needed.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;
	public ArtefactTemplateHelperTypeRepository(ConnectionAddressManager addressManager)
	{
		_addressManager = addressManager;
	}

        /// <summary>
        /// Fetches the List
        /// </summary>
        public async Task<IList<ArtefactTemplateHelperTypeDTO>> FetchListAsync()
        {
            // Starts empty, so a procedure that returns no rows yields an empty list rather than
            // null.
            IList<ArtefactTemplateHelperTypeDTO> list = new List<ArtefactTemplateHelperTypeDTO>();
            // The read runs inside the factory's scope; ts.Complete further down is reached only
            // when the return code is 0, so any thrown exception leaves the scope uncompleted.
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactTemplateHelperTypeList_Fetch";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        // The return parameter must be in the collection before execution,
                        // otherwise the lookup of "@ReturnValue" after the read would fail.
                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                // The list uses the lightweight column set: it includes
                                // CodeGenTemplateSourceCode but leaves
                                // CreatedAt/CreatedBy/UpdatedAt/UpdatedBy at their defaults.
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                            }
                        }
                        // ADO.NET fills return and output parameters only once the data reader is
                        // closed, which is why this read comes after the reader's using block
                        // rather than inside it.
                        var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        // Contract with the procedure: 0 is success, 1 maps to
                        // UnknownDatabaseException, 2 to IncorrectRowCountException, and any other
                        // code to UnknownReturnValueException.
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
                // Marks the scope complete only after the return code was accepted.
                ts.Complete();
            }
            return list;
        }

        /// <summary>
        /// Fetches the Single by Primary Key
        /// </summary>
        public async Task<ArtefactTemplateHelperTypeDTO> FetchAsync(int artefactTemplateHelperTypeId)
        {
            // Stays null when the procedure returns no row and still reports code 0, so callers
            // must handle a null result.
            ArtefactTemplateHelperTypeDTO data = null;
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactTemplateHelperType_Fetch";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactTemplateHelperTypeId", artefactTemplateHelperTypeId);
                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            // Only the first row is read; any further rows are ignored.
                            if (dr.Read())
                            {
                                // The single fetch uses the full column set, so audit fields are
                                // filled but CodeGenTemplateSourceCode is not.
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
                            case 0:
                                // do nothing
                                break;
                            default:
                                throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }
            return data;
        }

        /// <summary>
        /// Inserts the object data into the database.
        /// </summary>
        /// <param name="data">Database object</param>
        public async Task<ArtefactTemplateHelperTypeDTO> InsertAsync(ArtefactTemplateHelperTypeDTO data)
        {
            // Unlike the fetches, this method creates no transaction scope of its own.
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateHelperType_Insert";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    // The shared builder also registers "@ReturnValue", so no separate
                    // AddReturnParameter call is needed here.
                    AddInsertParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    // The return code is checked before the managed fields are copied back, so a
                    // failed insert leaves the DTO's id and timestamps untouched.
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
            // Returns the same instance that was passed in, now carrying the id and timestamps the
            // procedure wrote to the InputOutput parameters.
            return data;
        }

        /// <summary>
        /// Updates the object data in the database.
        /// </summary>
        /// <param name="data">Database object</param>
        public async Task<ArtefactTemplateHelperTypeDTO> UpdateAsync(ArtefactTemplateHelperTypeDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateHelperType_Update";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        // Only updates map code 3, to ConcurrencyException; for the other
                        // operations a 3 falls to the default branch.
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
        /// Deletes the object data from the database.
        /// </summary>
        /// <param name="artefactTemplateHelperTypeId">Primary key of the row to delete</param>
        public async Task DeleteAsync(int artefactTemplateHelperTypeId)
        {
            // Deletes by primary key alone; nothing is read back, and the return code is the only
            // signal of success.
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefactTemplateHelperType_Delete";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@ArtefactTemplateHelperTypeId", artefactTemplateHelperTypeId);
                    // Must be registered before ExecuteNonQueryAsync for the return code to be
                    // read afterwards.
                    AddReturnParameter(cmd);
                    await cmd.ExecuteNonQueryAsync();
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
        }

        /// <summary>
        /// Maps one reader row to a new DTO; SafeDataReader returns default values for database
        /// nulls. With LightweightList it reads CodeGenTemplateSourceCode and skips the audit
        /// columns; with All it reads the audit columns and skips CodeGenTemplateSourceCode. The
        /// procedure's result set must contain whichever columns the chosen set reads.
        /// </summary>
        private ArtefactTemplateHelperTypeDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            ArtefactTemplateHelperTypeDTO data = new ArtefactTemplateHelperTypeDTO();
            data.ArtefactTemplateHelperTypeId = dr.GetInt32("ArtefactTemplateHelperTypeId");
            data.CodeGenTemplateSourceId = dr.GetInt32("CodeGenTemplateSourceId");
            // Only the list procedure's columns include the source code.
            if (fieldset == Fieldset.LightweightList)
            {
                data.CodeGenTemplateSourceCode = dr.GetString("CodeGenTemplateSourceCode");
            }
            data.ArtefactTemplateHelperTypeCode = dr.GetString("ArtefactTemplateHelperTypeCode");
            data.ArtefactTemplateHelperTypeKnownAsName = dr.GetString("ArtefactTemplateHelperTypeKnownAsName");
            data.ArtefactTemplateHelperTypeFullTypeName = dr.GetString("ArtefactTemplateHelperTypeFullTypeName");
            // Audit columns are read only for the full set.
            if (fieldset == Fieldset.All)
            {
                data.CreatedAt = dr.GetDateTime("CreatedAt");
                data.CreatedBy = dr.GetString("CreatedBy");
                data.UpdatedAt = dr.GetDateTime("UpdatedAt");
                data.UpdatedBy = dr.GetString("UpdatedBy");
            }
            return data;
        }

        private void AddInsertParametersWithValues(SqlCommand cmd, ArtefactTemplateHelperTypeDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplateHelperTypeDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Insert and update send an identical parameter list. The id, CreatedAt and UpdatedAt
        /// parameters are InputOutput so the procedure can return the values it assigns; for
        /// example, the id the DTO holds goes in and is replaced by whatever the procedure leaves
        /// in that parameter.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, ArtefactTemplateHelperTypeDTO data)
        {
            // inputoutput named parameter to avoid changing SP signatures
            cmd.Parameters.AddWithValue("@ArtefactTemplateHelperTypeId", data.ArtefactTemplateHelperTypeId);
            // Direction must be set before execution; otherwise the value
            // UpdateDTOForManagedFields reads back would be only the input value.
            cmd.Parameters["@ArtefactTemplateHelperTypeId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CodeGenTemplateSourceId", data.CodeGenTemplateSourceId);
            cmd.Parameters.AddWithValue("@ArtefactTemplateHelperTypeCode", data.ArtefactTemplateHelperTypeCode);
            cmd.Parameters.AddWithValue("@ArtefactTemplateHelperTypeKnownAsName", data.ArtefactTemplateHelperTypeKnownAsName);
            cmd.Parameters.AddWithValue("@ArtefactTemplateHelperTypeFullTypeName", data.ArtefactTemplateHelperTypeFullTypeName);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            // CreatedAt is InputOutput like the id, so a timestamp set by the procedure flows back
            // into the DTO.
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Copies the three procedure-managed values into the DTO after execution; the casts throw
        /// InvalidCastException if the procedure leaves any of them as a database null.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactTemplateHelperTypeDTO data)
        {
            data.ArtefactTemplateHelperTypeId = (int)cmd.Parameters["@ArtefactTemplateHelperTypeId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            // CSLA's GetManager with false treats the first argument as a connection string rather
            // than a configuration name; disposing the manager in each using block releases this
            // method's hold on the connection.
            return Csla.Data.ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }

        /// <summary>
        /// Selects which columns LoadDTO reads, so list and single fetches can have different
        /// result shapes.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }
    }
}
