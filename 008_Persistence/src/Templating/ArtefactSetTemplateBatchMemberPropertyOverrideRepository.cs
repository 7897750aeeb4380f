/*
 * Reads and writes property-override rows for one batch member through SQL Server stored
 * procedures, mapping rows to DTOs. Each public method opens a connection via
 * GetConnectionManager, builds a stored-procedure command, runs it, then checks the procedure's
 * integer return value and turns 1, 2, 3 (update only) or any other nonzero code into exceptions.
 * Insert and Update share one parameter builder, which also adds the return parameter. On success
 * they copy the id and timestamps that the procedure writes back into the DTO that was passed in.
 * The list fetch runs inside a suppressed read-committed transaction scope.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Common;
using System.Transactions;
using Csla.Data;
using CalneDor.Core.Templating.DataAccess;
using System.Data.SqlClient;
using System.Threading.Tasks;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
	public class ArtefactSetTemplateBatchMemberPropertyOverrideRepository : IArtefactSetTemplateBatchMemberPropertyOverrideRepository
	{
		/// <summary>
		/// Selects which columns LoadDTO reads; LightweightList skips the four audit columns, and
		/// every call here passes All.
		/// </summary>
		private enum Fieldset : byte
		{
			All,
			LightweightList
		}
		
		/// <summary>
		/// Resolves the connection string for every command this repository opens.
		/// </summary>
		private readonly ConnectionAddressManager _addressManager;

		public ArtefactSetTemplateBatchMemberPropertyOverrideRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		public async Task<IList<ArtefactSetTemplateBatchMemberPropertyOverrideDTO>> FetchListAsync(int artefactSetTemplateBatchMemberId)
		{
			IList<ArtefactSetTemplateBatchMemberPropertyOverrideDTO> collection = new List<ArtefactSetTemplateBatchMemberPropertyOverrideDTO>();

			// The scope is created with async flow enabled, so it stays attached across the await
			// below; Complete is only reached when the return-code check passes.
			using (TransactionScope ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
				{
					using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spArtefactSetTemplateBatchMemberPropertyOverrideList_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;

						// Parameters
						cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchMemberId", artefactSetTemplateBatchMemberId);

						// Add return parameter
						AddReturnParameter(cmd);
						
						// SafeDataReader returns default values instead of throwing for DBNull
						// columns; an empty result set leaves the list empty, and that empty list
						// is still returned.
						using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							while (dr.Read())
							{
								collection.Add(LoadDTO(dr, Fieldset.All));
							}
						}

						// Check return parameter
						int result = (int)cmd.Parameters["@ReturnValue"].Value;
						// The return value is read after the reader's using block ends because
						// SqlClient fills return and output parameters only once the reader
						// closes; 0 succeeds, 1 and 2 map to their own exceptions, and any other
						// code, e.g. 5, throws UnknownReturnValueException.
						switch (result)
						{
							case 1:
								throw new UnknownDatabaseException();
							case 2:
								throw new IncorrectRowCountException();
							default:
								if (result != 0)
								{
									throw new UnknownReturnValueException();
								}

								break;
						}
					}
				}

				ts.Complete(); // Complete the transaction
			}
			
			return collection;
		}

		/// <summary>
		/// Returns the same DTO instance it was given, updated with the id and timestamps the
		/// procedure wrote back.
		/// </summary>
		public ArtefactSetTemplateBatchMemberPropertyOverrideDTO Insert(ArtefactSetTemplateBatchMemberPropertyOverrideDTO data)
		{
			using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
			{
				using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spArtefactSetTemplateBatchMemberPropertyOverride_Insert";
					cmd.CommandType = CommandType.StoredProcedure;
					
					// The shared builder also adds @ReturnValue, which the switch below relies on.
					AddInsertParametersWithValues(cmd, data);

					// Execute command
					cmd.ExecuteNonQuery();

					// Check return parameter
					int result = (int)cmd.Parameters["@ReturnValue"].Value;
					switch (result)
					{
						case 1:
							throw new UnknownDatabaseException();
						case 2:
							throw new IncorrectRowCountException();
						default:
							if (result != 0)
							{
								throw new UnknownReturnValueException();
							}

							// Managed fields are copied back only on a 0 result; every thrown case
							// leaves the DTO as it was passed in.
							UpdateDTOForManagedFields(cmd, data);

							break;
					}
				}
			}

			return data;
		}

		/// <summary>
		/// Same flow as Insert with one extra code: 3 raises ConcurrencyException, whereas in
		/// Insert and Delete a 3 falls to the default branch and throws
		/// UnknownReturnValueException.
		/// </summary>
		public ArtefactSetTemplateBatchMemberPropertyOverrideDTO Update(ArtefactSetTemplateBatchMemberPropertyOverrideDTO data)
		{
			using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
			{
				using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spArtefactSetTemplateBatchMemberPropertyOverride_Update";
					cmd.CommandType = CommandType.StoredProcedure;
					
					AddUpdateParametersWithValues(cmd, data);

					// Execute command
					cmd.ExecuteNonQuery();

					// Check return parameter
					int result = (int)cmd.Parameters["@ReturnValue"].Value;
					switch (result)
					{
						case 1:
							throw new UnknownDatabaseException();
						case 2:
							throw new IncorrectRowCountException();
						case 3:
							throw new ConcurrencyException();
						default:
							if (result != 0)
							{
								throw new UnknownReturnValueException();
							}

							UpdateDTOForManagedFields(cmd, data);

							break;
					}
				}
			}

			return data;
		}
		
		/// <summary>
		/// Sends only the id and the return parameter; nothing is read back, and codes are checked
		/// as in Insert.
		/// </summary>
		public void Delete(int artefactSetTemplateBatchMemberPropertyOverrideId)
		{
			using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
			{
				using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spArtefactSetTemplateBatchMemberPropertyOverride_Delete";
					cmd.CommandType = CommandType.StoredProcedure;

					cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchMemberPropertyOverrideId", artefactSetTemplateBatchMemberPropertyOverrideId);

					// Add return parameter
					AddReturnParameter(cmd);
					
					// Execute command
					cmd.ExecuteNonQuery();

					// Check return parameter
					int result = (int) cmd.Parameters["@ReturnValue"].Value;
					switch (result)
					{
						case 1:
							throw new UnknownDatabaseException();
						case 2:
							throw new IncorrectRowCountException();
						default:
							if (result != 0)
							{
								throw new UnknownReturnValueException();
							}

							break;
					}
				}
			}
		}

		/// <summary>
		/// Maps the current reader row to a new DTO; the column names used here must match the
		/// columns of the procedure's result set.
		/// </summary>
		private ArtefactSetTemplateBatchMemberPropertyOverrideDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			var dataTransferObject = new ArtefactSetTemplateBatchMemberPropertyOverrideDTO();

			// For all fieldsets
			dataTransferObject.ArtefactSetTemplateBatchMemberPropertyOverrideId = dr.GetInt32("ArtefactSetTemplateBatchMemberPropertyOverrideId");
			dataTransferObject.ArtefactSetTemplateBatchMemberId = dr.GetInt32("ArtefactSetTemplateBatchMemberId");
			dataTransferObject.PropertyName = dr.GetString("PropertyName");
			dataTransferObject.DefaultValueTemplate = dr.GetString("DefaultValueTemplate");
			
			// For Fieldset.All only
			if (fieldset == Fieldset.All)
			{
				dataTransferObject.CreatedAt = dr.GetDateTime("CreatedAt");
				dataTransferObject.CreatedBy = dr.GetString("CreatedBy");
				dataTransferObject.UpdatedAt = dr.GetDateTime("UpdatedAt");
				dataTransferObject.UpdatedBy = dr.GetString("UpdatedBy");
			}

			return dataTransferObject;
		}

		private void AddInsertParametersWithValues(SqlCommand cmd, ArtefactSetTemplateBatchMemberPropertyOverrideDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, ArtefactSetTemplateBatchMemberPropertyOverrideDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, ArtefactSetTemplateBatchMemberPropertyOverrideDTO data)
		{
			// The id, CreatedAt and UpdatedAt are sent as InputOutput so the procedure can
			// overwrite them; UpdateDTOForManagedFields reads exactly these three back.
			cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchMemberPropertyOverrideId", data.ArtefactSetTemplateBatchMemberPropertyOverrideId);
			cmd.Parameters["@ArtefactSetTemplateBatchMemberPropertyOverrideId"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@ArtefactSetTemplateBatchMemberId", data.ArtefactSetTemplateBatchMemberId);
			cmd.Parameters.AddWithValue("@PropertyName", data.PropertyName);
			cmd.Parameters.AddWithValue("@DefaultValueTemplate", data.DefaultValueTemplate);
			cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
			cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
			cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
			cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

			AddReturnParameter(cmd);
			
		}

		private void UpdateDTOForManagedFields(SqlCommand cmd, ArtefactSetTemplateBatchMemberPropertyOverrideDTO data)
		{
			// The casts assume the procedure leaves an int and two DateTimes in these parameters;
			// a DBNull value would fail the cast.
			data.ArtefactSetTemplateBatchMemberPropertyOverrideId = (int)cmd.Parameters["@ArtefactSetTemplateBatchMemberPropertyOverrideId"].Value;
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
			// The false argument tells Csla's ConnectionManager that the value is a full
			// connection string rather than a configured name; the lookup throws
			// ArgumentOutOfRangeException if "CalneDor" has no entry.
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
