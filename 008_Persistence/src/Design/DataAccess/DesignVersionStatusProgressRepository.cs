/*
 * Stores and lists pairs of a current and a next design-version status id through stored
 * procedures, and each listed row also carries the next status's name. FetchListAsync is
 * asynchronous and runs inside a scope from TransactionScopeFactory. Insert, Update and Delete
 * block on ExecuteNonQuery and create no scope. Every method checks the procedure's RETURN value
 * after the command finishes and throws for any non-success code. The writes then copy the
 * InputOutput id and timestamps back into the caller's DTO.
 */
using CalneDor.Core.Attributes;
using CalneDor.Core.Design.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
	public class DesignVersionStatusProgressRepository : IDesignVersionStatusProgressRepository
	{
		/// <summary>
		/// Supplies the "CalneDor" connection string each time GetConnectionManager runs.
		/// </summary>
		private readonly ConnectionAddressManager _addressManager;

		public DesignVersionStatusProgressRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Returns every row the procedure yields for the given status id, in reader order, each
		/// loaded with Fieldset.All; no rows gives an empty list.
		/// </summary>
		public async Task<IList<DesignVersionStatusProgressDTO>> FetchListAsync(short designVersionStatusId)
		{
			IList<DesignVersionStatusProgressDTO> list = new List<DesignVersionStatusProgressDTO>();

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spDesignVersionStatusProgressList_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						// Unlike the list fetch in DesignVersionRepository, 0 is passed through as
						// 0 rather than as DBNull.
						cmd.Parameters.AddWithValue("@DesignVersionStatusId", designVersionStatusId);
						AddReturnParameter(cmd);
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							while (sdr.Read())
							{
								list.Add(LoadDTO(sdr, Fieldset.All));
							}
						}
						// The reader has been disposed by this point, and SqlClient requires that
						// before the return parameter carries its value.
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
				// Completed only when the code was success.
				ts.Complete();
			}

			return list;
		}

		/// <summary>
		/// Synchronous, unlike the list fetch: ExecuteNonQuery blocks the calling thread until the
		/// procedure returns.
		/// </summary>
		public DesignVersionStatusProgressDTO Insert(DesignVersionStatusProgressDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spDesignVersionStatusProgress_Insert";
					cmd.CommandType = CommandType.StoredProcedure;
					AddInsertParametersWithValues(cmd, data);

					cmd.ExecuteNonQuery();
					switch ((int)cmd.Parameters["@ReturnValue"].Value)
					{
						case (int)ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int)ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						case (int)ReturnCode.Success:
							// On success, the DTO's id, CreatedAt and UpdatedAt are overwritten
							// from the procedure's outputs, and the same instance is returned.
							UpdateDTOForManagedFields(cmd, data);
							break;
						default:
							throw new UnknownReturnValueException();
					}
				}
			}

			return data;
		}

		public DesignVersionStatusProgressDTO Update(DesignVersionStatusProgressDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spDesignVersionStatusProgress_Update";
					cmd.CommandType = CommandType.StoredProcedure;
					AddUpdateParametersWithValues(cmd, data);

					cmd.ExecuteNonQuery();
					switch ((int)cmd.Parameters["@ReturnValue"].Value)
					{
						case (int)ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int)ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						// Concurrency is checked only on update, where it becomes
						// ConcurrencyException.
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

		/// <summary>
		/// Deletes by id and returns nothing; any code other than success throws.
		/// </summary>
		public void Delete(int designVersionStatusProgressId)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spDesignVersionStatusProgress_Delete";
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.AddWithValue("@DesignVersionStatusProgressId", designVersionStatusProgressId);
					AddReturnParameter(cmd);

					cmd.ExecuteNonQuery();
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
		/// NextDesignVersionStatusName is read here but never sent by the write methods, so it
		/// comes only from the list procedure's result.
		/// </summary>
		private DesignVersionStatusProgressDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			return new DesignVersionStatusProgressDTO
			{
				DesignVersionStatusProgressId = dr.GetInt32("DesignVersionStatusProgressId"),
				CurrentDesignVersionStatusId = dr.GetInt16("CurrentDesignVersionStatusId"),
				NextDesignVersionStatusId = dr.GetInt16("NextDesignVersionStatusId"),
				NextDesignVersionStatusName = dr.GetString("NextDesignVersionStatusName"),
				CreatedAt = dr.GetDateTime("CreatedAt"),
				CreatedBy = dr.GetString("CreatedBy"),
				UpdatedAt = dr.GetDateTime("UpdatedAt"),
				UpdatedBy = dr.GetString("UpdatedBy"),
			};
		}

		private void AddInsertParametersWithValues(SqlCommand cmd, DesignVersionStatusProgressDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, DesignVersionStatusProgressDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DesignVersionStatusProgressDTO data)
		{
			cmd.Parameters.AddWithValue("@DesignVersionStatusProgressId", data.DesignVersionStatusProgressId);
			cmd.Parameters["@DesignVersionStatusProgressId"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CurrentDesignVersionStatusId", data.CurrentDesignVersionStatusId);
			cmd.Parameters.AddWithValue("@NextDesignVersionStatusId", data.NextDesignVersionStatusId);
			cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
			cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
			cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
			cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
			AddReturnParameter(cmd);
		}

		/// <summary>
		/// Each cast throws if the procedure left that output as DBNull, so this runs only after a
		/// success code.
		/// </summary>
		private void UpdateDTOForManagedFields(SqlCommand cmd, DesignVersionStatusProgressDTO data)
		{
			data.DesignVersionStatusProgressId = (int)cmd.Parameters["@DesignVersionStatusProgressId"].Value;
			data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}

		private enum Fieldset : byte
		{
			All,
			LightweightList
		}

		private void AddReturnParameter(SqlCommand cmd)
		{
			cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
			cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
		}

		/// <summary>
		/// false means the string is a connection string, not a configured database name.
		/// </summary>
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
