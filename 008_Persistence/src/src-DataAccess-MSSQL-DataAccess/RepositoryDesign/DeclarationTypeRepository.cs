/*
 * Reads and writes declaration type records in SQL Server through stored procedures, keyed by a
 * 16-bit id. Each method gets a connection from GetConnectionManager, builds a stored-procedure
 * command with a @ReturnValue parameter, and turns the return code into either success or an
 * exception. Fetches run inside a TransactionScopeFactory scope and map rows through LoadDTO, with
 * the list fetch reading fewer columns. Insert and update share one parameter builder whose
 * input-output key and timestamps are copied back into the caller's DTO by
 * UpdateDTOForManagedFields. Writes run without a scope and, like fetches, reach their result only
 * when the return code is Success.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    /// <summary>
    /// The MS SQL DeclarationTypeRepository Repository
    /// </summary>
    public class DeclarationTypeRepository : IDeclarationTypeRepository
    {
        /// <summary>
        /// Only source of connection strings here; GetConnectionManager reads the "DBName" entry
        /// from it for every command.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public DeclarationTypeRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        #region Fetch

        /// <summary>
        /// Takes no filter, so the list holds every row the procedure yields, read with the
        /// lightweight columns only; an empty result gives an empty list.
        /// </summary>
        public async Task<IList<DeclarationTypeDTO>> FetchListAsync()
        {
            var list = new List<DeclarationTypeDTO>();

            // Completion is the last step in the block, so any exception from the reader or the
            // return code check leaves the scope uncompleted.
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDeclarationTypeList_Fetch";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;

                        // Needed even without input parameters, because the check after the reader
                        // looks up @ReturnValue by name.
                        AddReturnParameter(cmd);

                        // SafeDataReader supplies default values for database nulls, so string
                        // columns come back empty instead of failing.
                        using (var dr = new Csla.Data.SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                            }
                        }
                        // Taken after the reader is disposed, since the return value is only
                        // filled in once the reader is closed.
                        var returnValue = (DBResultCode)cmd.Parameters["@ReturnValue"].Value;

                        // For example, a return code of UnknownDatabaseError throws
                        // UnknownDatabaseException and the collected rows are discarded; only
                        // Success reaches ts.Complete.
                        switch (returnValue)
                        {
                            case DBResultCode.UnknownDatabaseError:
                                throw new UnknownDatabaseException();
                            case DBResultCode.IncorrectRowCount:
                                throw new IncorrectRowCountException();
                            case DBResultCode.Success:
                                break;
                            default:
                                throw new UnknownReturnValueException();
                        }
                    }
                }
                ts.Complete();
            }
            return list;
        }

        /// <summary>
        /// The Int16 id becomes a SmallInt parameter; returns null if no row comes back while the
        /// code is still Success.
        /// </summary>
        public async Task<DeclarationTypeDTO> FetchAsync(Int16 declarationTypeId)
        {
            DeclarationTypeDTO data = null;

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDeclarationType_Fetch";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;

                        cmd.Parameters.AddWithValue("@DeclarationTypeId", declarationTypeId);

                        AddReturnParameter(cmd);

                        using (var dr = new Csla.Data.SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            // Only the first row is mapped, with the audit columns; any further
                            // rows are ignored.
                            if (dr.Read())
                            {
                                data = LoadDTO(dr, Fieldset.All);
                            }
                        }
                        var returnValue = (DBResultCode)cmd.Parameters["@ReturnValue"].Value;

                        switch (returnValue)
                        {
                            case DBResultCode.UnknownDatabaseError:
                                throw new UnknownDatabaseException();
                            case DBResultCode.IncorrectRowCount:
                                throw new IncorrectRowCountException();
                            case DBResultCode.Success:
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
        #endregion

        #region Insert / Update / Delete

        /// <summary>
        /// Inserts a new database record with the values in the DTO and returns a DTO object reflecting the updated state of the record
        /// in in the database (e.g. with a new primary key value and CreatedAt date populated)
        /// </summary>
        /// <param name="data">DTO with the values to be inserted as a new database record</param>
        /// <returns>DTO reflecting the newly-created state of the record</returns>
        public async Task<DeclarationTypeDTO> InsertAsync(DeclarationTypeDTO data)
        {
            // Runs outside any transaction scope; the manager's connection is used directly.
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDeclarationType_Insert";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                  
                    // Adds the return parameter too, so the lookup of @ReturnValue after execution
                    // finds it.
                    AddInsertParametersWithValues(cmd, data);
                    
					await cmd.ExecuteNonQueryAsync();
                    
					var returnValue = (DBResultCode)cmd.Parameters["@ReturnValue"].Value;
                    
					switch (returnValue)
					{
						case DBResultCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case DBResultCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						case DBResultCode.Success:
							// Runs only on Success, so a failed insert leaves the caller's DTO
							// with its original key and timestamps.
							UpdateDTOForManagedFields(cmd, data);
							break;
						default:
							throw new UnknownReturnValueException();
					}
                }
            }

            return data;
        }

        /// <summary>
        /// Updates the database record corresponding to the primary key of the passed-in object with the values in the DTO and returns a DTO object reflecting the updated state of the record
        /// </summary>
        /// <param name="data">DTO with the values to be updated into the database</param>
        /// <returns>DTO reflecting the new state of the record</returns>
        public async Task<DeclarationTypeDTO> UpdateAsync(DeclarationTypeDTO data)
        {
            // Mirrors InsertAsync but also maps a Concurrency return code to ConcurrencyException
            // before any DTO field is touched.
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDeclarationType_Update";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;

                    AddUpdateParametersWithValues(cmd, data);
                    
					await cmd.ExecuteNonQueryAsync();

                    var returnValue = (DBResultCode)cmd.Parameters["@ReturnValue"].Value;
                    
					switch (returnValue)
					{
						case DBResultCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case DBResultCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						// Insert has no such case; there a Concurrency code falls to the default
						// and raises UnknownReturnValueException.
						case DBResultCode.Concurrency:
							throw new ConcurrencyException();
						case DBResultCode.Success:
							UpdateDTOForManagedFields(cmd, data);
							break;
						default:
							throw new UnknownReturnValueException();
					}
				}
            }

            return data;
        }

		/// <summary>
		/// Deletes the database record corresponding to the passed-in primary key
		/// </summary>
		/// <param name="declarationTypeId">Primary key of the database record to be deleted</param>
		public async Task DeleteAsync(Int16 declarationTypeId)
        {
            // Sends only the key; success returns nothing and any other code throws.
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDeclarationType_Delete";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    
					// Passed as Int16, so the parameter type is inferred as SmallInt.
					cmd.Parameters.AddWithValue("@DeclarationTypeId", declarationTypeId);

					AddReturnParameter(cmd);

					await cmd.ExecuteNonQueryAsync();
                    
					var returnValue = (DBResultCode)cmd.Parameters["@ReturnValue"].Value;

					switch (returnValue)
					{
						case DBResultCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case DBResultCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						case DBResultCode.Success:
							break;
						default:
							throw new UnknownReturnValueException();
					}
				}
            }
        }
        #endregion

        #region Utility Members
        /// <summary>
        /// Reads columns by literal names, so the procedures must return exactly these names; IsNew
        /// is not set here.
        /// </summary>
        private DeclarationTypeDTO LoadDTO(Csla.Data.SafeDataReader dr, Fieldset fieldset)
        {
			var dto = new DeclarationTypeDTO
			{
				DeclarationTypeId = dr.GetInt16( "DeclarationTypeId" ),
                DeclarationTypeCode = dr.GetString( "DeclarationTypeCode" ),
                DeclarationTypeName = dr.GetString( "DeclarationTypeName" ),
			};

            // Audit columns are read only for the full field set; list rows keep the DTO defaults
            // for them.
            if (fieldset == Fieldset.All)
            {
                dto.CreatedAt = dr.GetDateTime ( "CreatedAt");
			    dto.CreatedBy = dr.GetString ( "CreatedBy" );
			    dto.UpdatedAt = dr.GetDateTime ( "UpdatedAt" );
			    dto.UpdatedBy = dr.GetString ( "UpdatedBy" );
            }

            return dto;
        }

        private void AddInsertParametersWithValues(SqlCommand cmd, DeclarationTypeDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, DeclarationTypeDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DeclarationTypeDTO data)
        {
            // AddWithValue infers SmallInt from the Int16 value, which keeps the value returned in
            // this parameter an Int16.
            cmd.Parameters.AddWithValue("@DeclarationTypeId", data.DeclarationTypeId);
            cmd.Parameters["@DeclarationTypeId"].Direction = System.Data.ParameterDirection.InputOutput;
	
            cmd.Parameters.AddWithValue("@DeclarationTypeCode", data.DeclarationTypeCode);
            cmd.Parameters.AddWithValue("@DeclarationTypeName", data.DeclarationTypeName);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

            AddReturnParameter(cmd);
        }

	    /// <summary>
	    /// Overwrites the caller's DTO in place; each cast needs a non-null value of the exact
	    /// type, or it throws.
	    /// </summary>
	    private void UpdateDTOForManagedFields(SqlCommand cmd, DeclarationTypeDTO data)
	    {
			// Unboxing must match exactly: the cast to Int16 works only because the parameter was
			// created from an Int16 value.
			data.DeclarationTypeId = (Int16)cmd.Parameters["@DeclarationTypeId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}

	    /// <summary>
	    /// Integer-typed because a procedure's return code is an int; the direction setting makes
	    /// ADO.NET capture it after execution.
	    /// </summary>
	    private void AddReturnParameter(SqlCommand cmd)
	    {
		    cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
		    cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
	    }
		#endregion
		#region Database Connection
		/// <summary>
		/// Picks between all columns and the smaller list set in LoadDTO.
		/// </summary>
		private enum Fieldset : byte
        {
            All,
            LightweightList,
        }

        private Csla.Data.ConnectionManager<SqlConnection> GetConnectionManager()
	    {
		    // false marks the argument as a ready connection string rather than a configuration
		    // name for CSLA to resolve.
		    return Csla.Data.ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("DBName"), false);
	    }
        #endregion
    }
}
