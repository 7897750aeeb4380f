/*
 * Reads and writes declaration records in SQL Server through stored procedures, and checks the
 * integer return code of each one. Every method gets a connection from GetConnectionManager and
 * builds a stored-procedure command with a @ReturnValue parameter. The three fetch methods run
 * inside a scope from TransactionScopeFactory and map rows to DeclarationDTO through LoadDTO;
 * FetchFirstAsync falls back to NewDTO when no row comes back. Insert and update share one
 * parameter builder that marks the key and timestamps as input-output, so
 * UpdateDTOForManagedFields can copy the database-set values back into the caller's DTO. Every
 * method handles the return code the same way: Success continues, listed failure codes become
 * specific exceptions, and any other value raises UnknownReturnValueException.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Threading.Tasks;
using CalneDor.Core.Design;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    /// <summary>
    /// The MS SQL DeclarationRepository Repository
    /// </summary>
    public class DeclarationRepository : IDeclarationRepository
    {
        /// <summary>
        /// Supplies the connection string for every command; GetConnectionManager asks it for the
        /// "DBName" entry on each call.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        /// <summary>
        /// No per-call state is kept in fields; connections, commands and readers are created and
        /// disposed inside each method.
        /// </summary>
        public DeclarationRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        #region Fetch

        /// <summary>
        /// Returns the declarations for one design version with only the lightweight columns, so
        /// the audit fields on each DTO keep their defaults; no rows gives an empty list, not null.
        /// </summary>
        public async Task<IList<DeclarationDTO>> FetchListAsync(int designVersionId)
        {
            var list = new List<DeclarationDTO>();

            // ts.Complete is reached only if nothing below throws, so a failing return code leaves
            // the scope uncompleted when it is disposed.
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDeclarationList_Fetch";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;

                        cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);

                        // Must be added before execution; the switch below reads @ReturnValue by
                        // name and the lookup would throw if it were missing.
                        AddReturnParameter(cmd);

                        // SafeDataReader turns database nulls into default values, so a null text
                        // column arrives as an empty string instead of failing the read.
                        using (var dr = new Csla.Data.SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                            }
                        }
                        // Read only after the reader's using block ends, because ADO.NET fills
                        // return and output parameters once the reader is closed.
                        var returnValue = (DBResultCode)cmd.Parameters["@ReturnValue"].Value;

                        // Success is the only code that lets the method go on; for example an
                        // IncorrectRowCount return raises IncorrectRowCountException even when
                        // rows were already added to the list, and that list is never returned.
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
        /// Reads at most the first row, with all columns including the audit fields; returns null
        /// when the procedure gives no row but still reports Success.
        /// </summary>
        public async Task<DeclarationDTO> FetchAsync(int declarationId)
        {
            DeclarationDTO data = null;

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDeclaration_Fetch";
                        cmd.CommandType = System.Data.CommandType.StoredProcedure;

                        cmd.Parameters.AddWithValue("@DeclarationId", declarationId);

                        AddReturnParameter(cmd);

                        using (var dr = new Csla.Data.SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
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

		/// <summary>
		/// Unlike FetchAsync, this never returns null: a missing row yields an unsaved default DTO
		/// for the requested design version and declaration type.
		/// </summary>
		public async Task<DeclarationDTO> FetchFirstAsync(int designVersionId, DeclarationTypes declarationType)
		{
			DeclarationDTO data = null;

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spDeclaration_FetchFirst";
						cmd.CommandType = System.Data.CommandType.StoredProcedure;

						cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);
						cmd.Parameters.AddWithValue("@DeclarationTypeId", declarationType);

						AddReturnParameter(cmd);

						using (var dr = new Csla.Data.SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							if (dr.Read())
							{
								data = LoadDTO(dr, Fieldset.All);
							}
							else
							{
								// Built inside the reader block, but returned only if the return
								// code check below is Success.
								data = NewDTO(designVersionId, declarationType, Fieldset.All);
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
		public async Task<DeclarationDTO> InsertAsync(DeclarationDTO data)
        {
            // No transaction scope is created here, unlike the fetch methods; the command runs on
            // the connection the manager hands back.
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDeclaration_Insert";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                  
                    // Also adds @ReturnValue, so no separate AddReturnParameter call is needed
                    // before execution.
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
							// Writes the key and timestamps returned by the procedure into the
							// same DTO instance that was passed in, and that instance is returned.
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
        public async Task<DeclarationDTO> UpdateAsync(DeclarationDTO data)
        {
            // Same flow as InsertAsync with an extra Concurrency case that becomes
            // ConcurrencyException; in InsertAsync that code falls to the default and becomes
            // UnknownReturnValueException.
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDeclaration_Update";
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
		/// <param name="declarationId">Primary key of the database record to be deleted</param>
		public async Task DeleteAsync(int declarationId)
        {
            // Only the key and the return code are passed; no row is read back and nothing is
            // returned on success.
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spDeclaration_Delete";
                    cmd.CommandType = System.Data.CommandType.StoredProcedure;
                    
					cmd.Parameters.AddWithValue("@DeclarationId", declarationId);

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
        /// Maps the current reader row to a DTO marked as existing (IsNew false), taking column
        /// names from StoreObjects.Columns formatted as strings.
        /// </summary>
        private DeclarationDTO LoadDTO(Csla.Data.SafeDataReader dr, Fieldset fieldset)
        {
			var dto = new DeclarationDTO
			{
				IsNew = false,
				DeclarationId = dr.GetInt32( $"{StoreObjects.Columns.DeclarationId}" ),
                DesignVersionId = dr.GetInt32( $"{StoreObjects.Columns.DesignVersionId}" ),
                DeclarationType = (DeclarationTypes)dr.GetInt16( $"{StoreObjects.Columns.DeclarationTypeId}" ),
                DeclarationText = dr.GetString( $"{StoreObjects.Columns.DeclarationText}" ),
			};

            // With LightweightList the audit columns are not read, so list results need not
            // contain them.
            if (fieldset == Fieldset.All)
            {
                dto.CreatedAt = dr.GetDateTime ( $"{StoreObjects.Columns.CreatedAt}");
			    dto.CreatedBy = dr.GetString ( $"{StoreObjects.Columns.CreatedBy}" );
			    dto.UpdatedAt = dr.GetDateTime ( $"{StoreObjects.Columns.UpdatedAt}" );
			    dto.UpdatedBy = dr.GetString ( $"{StoreObjects.Columns.UpdatedBy}" );
            }

            return dto;
        }

		/// <summary>
		/// Builds an unsaved DTO (IsNew true, DeclarationId 0, empty text) for the given version
		/// and type; FetchFirstAsync uses it when no row is found.
		/// </summary>
		private DeclarationDTO NewDTO(int designVersionId, DeclarationTypes declarationType, Fieldset fieldset)
		{
			var dto = new DeclarationDTO
			{
				IsNew = true,
				DeclarationId = 0,
				DesignVersionId = designVersionId,
				DeclarationType = declarationType,
				DeclarationText = String.Empty,
			};

			if (fieldset == Fieldset.All)
			{
				// Local-time placeholders; on insert they go out as input-output values and are
				// overwritten by whatever the procedure returns.
				dto.CreatedAt = DateTime.Now;
				dto.CreatedBy = String.Empty;
				dto.UpdatedAt = DateTime.Now;
				dto.UpdatedBy = String.Empty;
			}

			return dto;
		}

		/// <summary>
		/// Insert and update send the same parameter set; each wrapper gives its path a separate
		/// entry point.
		/// </summary>
		private void AddInsertParametersWithValues(SqlCommand cmd, DeclarationDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, DeclarationDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DeclarationDTO data)
        {
            cmd.Parameters.AddWithValue("@DeclarationId", data.DeclarationId);
            // Input-output lets the procedure send a key back in this same parameter, which is how
            // the inserted DTO gets its identifier.
            cmd.Parameters["@DeclarationId"].Direction = System.Data.ParameterDirection.InputOutput;
	
            cmd.Parameters.AddWithValue("@DesignVersionId", data.DesignVersionId);
            cmd.Parameters.AddWithValue("@DeclarationTypeId", data.DeclarationType);
            cmd.Parameters.AddWithValue("@DeclarationText", data.DeclarationText);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

            // Both insert and update rely on this call; their switch statements read @ReturnValue
            // without adding it themselves.
            AddReturnParameter(cmd);
        }

	    /// <summary>
	    /// The casts require each of these parameters to come back non-null with the matching type;
	    /// DBNull in any of them makes the cast throw.
	    /// </summary>
	    private void UpdateDTOForManagedFields(SqlCommand cmd, DeclarationDTO data)
	    {
			data.DeclarationId = (int)cmd.Parameters["@DeclarationId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}

	    /// <summary>
	    /// Typed as Int because a stored procedure's return value is an integer; the ReturnValue
	    /// direction is what makes ADO.NET capture it.
	    /// </summary>
	    private void AddReturnParameter(SqlCommand cmd)
	    {
		    cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
		    cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
	    }


		#endregion
		#region Database Connection
		/// <summary>
		/// Decides how many columns LoadDTO reads and whether NewDTO fills the audit fields.
		/// </summary>
		private enum Fieldset : byte
        {
            All,
            LightweightList,
        }

        private Csla.Data.ConnectionManager<SqlConnection> GetConnectionManager()
	    {
		    // The false argument tells CSLA the string is a connection string, not a configuration
		    // name; each caller's using block disposes the manager.
		    return Csla.Data.ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("DBName"), false);
	    }
        #endregion
    }
}
