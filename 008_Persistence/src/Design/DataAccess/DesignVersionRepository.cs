/*
 * Maps design versions between SQL Server stored procedures and DesignVersionDTO objects. Each
 * public method takes a Csla connection manager and runs one stored procedure. It then turns the
 * procedure's RETURN value, captured as @ReturnValue, into either normal completion or an
 * exception. The two fetches read rows through LoadDTO inside a scope from
 * TransactionScopeFactory, and that scope is completed only after the check passes. Insert and
 * update share one parameter builder whose id and timestamp parameters are InputOutput, so
 * UpdateDTOForManagedFields can copy the procedure's values back into the DTO that is returned.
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
	public class DesignVersionRepository : IDesignVersionRepository
	{
		/// <summary>
		/// Source of the connection string; GetConnectionManager asks it for the "CalneDor" entry
		/// on every call.
		/// </summary>
		private readonly ConnectionAddressManager _addressManager;

		public DesignVersionRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Each row the procedure yields becomes one DTO, in reader order; with no rows the result
		/// is an empty list rather than null.
		/// </summary>
		public async Task<IList<DesignVersionDTO>> FetchListAsync(int designId, short designVersionStatusId)
		{
			IList<DesignVersionDTO> list = new List<DesignVersionDTO>();

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spDesignVersionList_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.AddWithValue("@DesignId", designId);

						// A status id of 0 is sent as SQL NULL instead of as a number: 0 passes
						// DBNull.Value, while 3 passes 3.
						if (designVersionStatusId == 0)
							cmd.Parameters.AddWithValue("@DesignVersionStatusId", DBNull.Value);
						else
							cmd.Parameters.AddWithValue("@DesignVersionStatusId", designVersionStatusId);

						AddReturnParameter(cmd);
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							while (sdr.Read())
							{
								list.Add(LoadDTO(sdr, Fieldset.LightweightList));
							}
						}
						// SqlClient fills return and output parameters only after the reader is
						// closed, so this check must stay after the reader's using block or
						// @ReturnValue would not yet hold the procedure's code.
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
				// Reached only on success; any exception thrown above leaves the scope without
				// Complete being called.
				ts.Complete();
			}

			return list;
		}

		/// <summary>
		/// Only the first row is read; when the procedure returns no row but reports success, the
		/// result is null.
		/// </summary>
		public async Task<DesignVersionDTO> FetchAsync(int designVersionId)
		{
			DesignVersionDTO data = null;

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spDesignVersion_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);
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

		public async Task<DesignVersionDTO> InsertAsync(DesignVersionDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spDesignVersion_Insert";
					cmd.CommandType = CommandType.StoredProcedure;
					// Insert sends @CreationReason in addition to the shared parameters;
					// UpdateAsync never sends it.
					AddInsertParametersWithValues(cmd, data);

					await cmd.ExecuteNonQueryAsync();
					switch ((int)cmd.Parameters["@ReturnValue"].Value)
					{
						case (int)ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int)ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						case (int)ReturnCode.Success:
							// Only a success code refreshes the DTO; the id and both timestamps
							// come from the InputOutput parameters the procedure set.
							UpdateDTOForManagedFields(cmd, data);
							break;
						default:
							throw new UnknownReturnValueException();
					}
				}
			}

			return data;
		}

		public async Task<DesignVersionDTO> UpdateAsync(DesignVersionDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spDesignVersion_Update";
					cmd.CommandType = CommandType.StoredProcedure;
					AddUpdateParametersWithValues(cmd, data);

					await cmd.ExecuteNonQueryAsync();
					switch ((int)cmd.Parameters["@ReturnValue"].Value)
					{
						case (int)ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int)ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						// Only the update checks for a concurrency code, turning it into
						// ConcurrencyException before the DTO is touched.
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

		public async Task DeleteAsync(int designVersionId)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spDesignVersion_Delete";
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);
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
		/// Expects the reader to be positioned on a row already. SafeDataReader returns type
		/// defaults, such as an empty string, for null columns.
		/// </summary>
		private DesignVersionDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			return new DesignVersionDTO
			{
				DesignVersionId = dr.GetInt32("DesignVersionId"),
				DesignId = dr.GetInt32("DesignId"),
				MajorVersion = dr.GetInt32("MajorVersion"),
				MinorVersion = dr.GetInt32("MinorVersion"),
				CreationReason = dr.GetString("CreationReason"),
				DesignVersionStatusId = dr.GetInt16("DesignVersionStatusId"),
				CreatedAt = dr.GetDateTime("CreatedAt"),
				CreatedBy = dr.GetString("CreatedBy"),
				UpdatedAt = dr.GetDateTime("UpdatedAt"),
				UpdatedBy = dr.GetString("UpdatedBy"),
			};
		}

		private void AddInsertParametersWithValues(SqlCommand cmd, DesignVersionDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
			cmd.Parameters.AddWithValue("@CreationReason", data.CreationReason);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, DesignVersionDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DesignVersionDTO data)
		{
			cmd.Parameters.AddWithValue("@DesignVersionId", data.DesignVersionId);
			cmd.Parameters["@DesignVersionId"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@DesignId", data.DesignId);
			cmd.Parameters.AddWithValue("@MajorVersion", data.MajorVersion);
			cmd.Parameters.AddWithValue("@MinorVersion", data.MinorVersion);
			cmd.Parameters.AddWithValue("@DesignVersionStatusId", data.DesignVersionStatusId);
			cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
			cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
			cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
			cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
			AddReturnParameter(cmd);
		}

		/// <summary>
		/// Call only after a success code: each cast throws if the procedure left that output as
		/// DBNull.
		/// </summary>
		private void UpdateDTOForManagedFields(SqlCommand cmd, DesignVersionDTO data)
		{
			data.DesignVersionId = (int)cmd.Parameters["@DesignVersionId"].Value;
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
		/// false makes Csla treat the string as a connection string instead of a configured
		/// database name.
		/// </summary>
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
