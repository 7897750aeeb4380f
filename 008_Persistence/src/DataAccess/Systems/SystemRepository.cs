/*
 * Persists system records in SQL Server through stored procedures and maps each row to a SystemDTO
 * that carries a name, a coding-standard identifier and audit fields. Each public method obtains a
 * connection, runs one stored-procedure command and translates the procedure's integer return
 * value into success or a specific exception. Fetches are wrapped in a scope from
 * TransactionScopeFactory that completes only when that check passes. Insert and update share one
 * parameter builder and write the returned identifier and timestamps back into the DTO they were
 * given.
 */
using CalneDor.Core.Attributes;
using CalneDor.Core.Systems.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;

namespace CalneDor.Persistence.MSSQL.DataAccess.Systems
{
	public class SystemRepository : ISystemRepository
	{
		/// <summary>
		/// Source of the connection string; assigned once and never replaced.
		/// </summary>
		private readonly ConnectionAddressManager _addressManager;

		public SystemRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Builds the list row by row; with no rows and a success code, it returns an empty list.
		/// </summary>
		public async Task<IList<SystemDTO>> FetchListAsync()
		{
			IList<SystemDTO> list = new List<SystemDTO>();

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spSystemList_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						AddReturnParameter(cmd);
						// SafeDataReader reads null columns as defaults, so a null SystemName
						// arrives as an empty string and a null CodingStandardId as 0.
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							while (sdr.Read())
							{
								list.Add(LoadDTO(sdr, Fieldset.LightweightList));
							}
						}
						// This switch runs after the reader is disposed, because the return value
						// only becomes available once the reader is closed.
						switch ((int)cmd.Parameters["@ReturnValue"].Value)
						{
							case (int)ReturnCode.UnknownDatabaseError:
								throw new UnknownDatabaseException();
							case (int)ReturnCode.IncorrectRowCount:
								throw new IncorrectRowCountException();
							case (int)ReturnCode.Success:
								break;
							default:
								throw new UnknownReturnValueException();
						}
					}
				}
				// Only reached on a success code; a throw above skips this line, and the scope is
				// disposed without completing.
				ts.Complete();
			}

			return list;
		}

		/// <summary>
		/// Reads the first row only, so the result is null when the procedure returns no rows but
		/// still reports success.
		/// </summary>
		public async Task<SystemDTO> FetchAsync(int systemId)
		{
			SystemDTO data = null;

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spSystem_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.AddWithValue("@SystemId", systemId);
						AddReturnParameter(cmd);
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							if (sdr.Read())
							{
								data = LoadDTO(sdr, Fieldset.All);
							}
						}
						switch ((int)cmd.Parameters["@ReturnValue"].Value)
						{
							case (int)ReturnCode.UnknownDatabaseError:
								throw new UnknownDatabaseException();
							case (int)ReturnCode.IncorrectRowCount:
								throw new IncorrectRowCountException();
							case (int)ReturnCode.Success:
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
		/// On success, the DTO passed in is updated in place with the procedure's identifier and
		/// timestamps and then returned.
		/// </summary>
		public async Task<SystemDTO> InsertAsync(SystemDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spSystem_Insert";
					cmd.CommandType = CommandType.StoredProcedure;
					AddInsertParametersWithValues(cmd, data);

					await cmd.ExecuteNonQueryAsync();
					switch ((int)cmd.Parameters["@ReturnValue"].Value)
					{
						case (int)ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int)ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						case (int)ReturnCode.Success:
							UpdateDTOForManagedFields(cmd, data);
							break;
						default:
							throw new UnknownReturnValueException();
					}
				}
			}

			return data;
		}

		public async Task<SystemDTO> UpdateAsync(SystemDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spSystem_Update";
					cmd.CommandType = CommandType.StoredProcedure;
					AddUpdateParametersWithValues(cmd, data);

					await cmd.ExecuteNonQueryAsync();
					switch ((int)cmd.Parameters["@ReturnValue"].Value)
					{
						case (int)ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int)ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						// The concurrency code is handled here alone; in the other methods, it
						// would fall to the default branch.
						case (int)ReturnCode.ConcurrencyError:
							throw new ConcurrencyException();
						case (int)ReturnCode.Success:
							UpdateDTOForManagedFields(cmd, data);
							break;
						default:
							throw new UnknownReturnValueException();
					}
				}
			}

			return data;
		}

		public async Task DeleteAsync(int systemId)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spSystem_Delete";
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.AddWithValue("@SystemId", systemId);
					AddReturnParameter(cmd);

					await cmd.ExecuteNonQueryAsync();
					switch ((int)cmd.Parameters["@ReturnValue"].Value)
					{
						case (int)ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int)ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						case (int)ReturnCode.Success:
							break;
						default:
							throw new UnknownReturnValueException();
					}
				}
			}
		}

		/// <summary>
		/// Every column is looked up by name, so a renamed column in a procedure's result set fails
		/// at read time.
		/// </summary>
		private SystemDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			return new SystemDTO
			{
				SystemId = dr.GetInt32("SystemId"),
				SystemName = dr.GetString("SystemName"),
				CodingStandardId = dr.GetInt32("CodingStandardId"),
				CreatedAt = dr.GetDateTime("CreatedAt"),
				CreatedBy = dr.GetString("CreatedBy"),
				UpdatedAt = dr.GetDateTime("UpdatedAt"),
				UpdatedBy = dr.GetString("UpdatedBy"),
			};
		}

		private void AddInsertParametersWithValues(SqlCommand cmd, SystemDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, SystemDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		/// <summary>
		/// SystemId, CreatedAt and UpdatedAt are InputOutput: the DTO's values go in, and the
		/// procedure's values replace them after execution. The return slot is added last, so
		/// insert and update need no separate call.
		/// </summary>
		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, SystemDTO data)
		{
			cmd.Parameters.AddWithValue("@SystemId", data.SystemId);
			cmd.Parameters["@SystemId"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@SystemName", data.SystemName);
			cmd.Parameters.AddWithValue("@CodingStandardId", data.CodingStandardId);
			cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
			cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
			cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
			cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
			AddReturnParameter(cmd);
		}

		/// <summary>
		/// The casts need non-null outputs; if the procedure sets SystemId to 7, the DTO's SystemId
		/// becomes 7 regardless of what was sent.
		/// </summary>
		private void UpdateDTOForManagedFields(SqlCommand cmd, SystemDTO data)
		{
			data.SystemId = (int)cmd.Parameters["@SystemId"].Value;
			data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}

		private enum Fieldset : byte
		{
			All,
			LightweightList
		}

		/// <summary>
		/// Adds the slot that receives the procedure's RETURN integer. Every public method adds it
		/// before execution and reads it afterwards by this exact name.
		/// </summary>
		private void AddReturnParameter(SqlCommand cmd)
		{
			cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
			cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
		}

		/// <summary>
		/// Connections come from Csla's ConnectionManager, which reuses an open connection for
		/// nested callers with the same string; false marks the argument as a connection string,
		/// not a configured name.
		/// </summary>
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
