/*
 * Reads and writes potential-risk records in SQL Server through stored procedures and maps each
 * row to a PotentialRiskDTO. Every public method gets a connection from GetConnectionManager,
 * builds one stored-procedure command, runs it, and then checks the procedure's integer return
 * value. Each known failure code raises its own exception, and any other value raises
 * UnknownReturnValueException. The two fetch methods run inside a scope from
 * TransactionScopeFactory, which is completed only after the return-code check passes; insert,
 * update and delete open no scope of their own. Insert and update send the DTO through one shared
 * parameter builder, copy the identifier and timestamps the procedure writes back onto that same
 * DTO, and return it.
 */
using CalneDor.Core.Attributes;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;

namespace CalneDor.Persistence.MSSQL.DataAccess.Settings
{
	public class PotentialRiskRepository : IPotentialRiskRepository
	{
		/// <summary>
		/// Supplies the connection string for every command; it is set once in the constructor and
		/// only read afterwards.
		/// </summary>
		private readonly ConnectionAddressManager _addressManager;

		public PotentialRiskRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Returns every row the list procedure yields, so an empty result gives an empty list
		/// rather than null.
		/// </summary>
		public async Task<IList<PotentialRiskDTO>> FetchListAsync()
		{
			IList<PotentialRiskDTO> list = new List<PotentialRiskDTO>();

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spPotentialRiskList_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						AddReturnParameter(cmd);
						// SafeDataReader turns database nulls into type defaults (empty string, 0,
						// false, DateTime.MinValue) instead of throwing.
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							while (sdr.Read())
							{
								list.Add(LoadDTO(sdr, Fieldset.LightweightList));
							}
						}
						// The return value is read only after the reader's using block has closed
						// it, because SqlClient fills ReturnValue and output parameters only once
						// the reader is closed. Moving this check inside that block would find a
						// null Value, and the int cast would fail.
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
				// Reached only when the return code is success; any exception thrown above
				// disposes the scope without Complete.
				ts.Complete();
			}

			return list;
		}

		/// <summary>
		/// Only the first row is read. When the procedure returns no rows together with a success
		/// code, the result is null, so callers must handle a missing record.
		/// </summary>
		public async Task<PotentialRiskDTO> FetchAsync(int potentialRiskId)
		{
			PotentialRiskDTO data = null;

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spPotentialRisk_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.AddWithValue("@PotentialRiskId", potentialRiskId);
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
		/// Mutates and returns the same DTO instance: on success, its identifier, CreatedAt and
		/// UpdatedAt are overwritten with the values the procedure wrote back.
		/// </summary>
		public async Task<PotentialRiskDTO> InsertAsync(PotentialRiskDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spPotentialRisk_Insert";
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

		public async Task<PotentialRiskDTO> UpdateAsync(PotentialRiskDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spPotentialRisk_Update";
					cmd.CommandType = CommandType.StoredProcedure;
					AddUpdateParametersWithValues(cmd, data);

					await cmd.ExecuteNonQueryAsync();
					switch ((int)cmd.Parameters["@ReturnValue"].Value)
					{
						case (int)ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int)ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						// Only the update path maps this code; insert, fetch and delete would send
						// the same value to UnknownReturnValueException.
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

		public async Task DeleteAsync(int potentialRiskId)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spPotentialRisk_Delete";
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.AddWithValue("@PotentialRiskId", potentialRiskId);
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
		/// Maps one reader row to a new DTO by column name, so the procedures' result sets must use
		/// exactly these column names.
		/// </summary>
		private PotentialRiskDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			return new PotentialRiskDTO
			{
				PotentialRiskId = dr.GetInt32("PotentialRiskId"),
				PotentialRiskCode = dr.GetString("PotentialRiskCode"),
				RiskTitle = dr.GetString("RiskTitle"),
				RiskDescription = dr.GetString("RiskDescription"),
				IsVisible = dr.GetBoolean("IsVisible"),
				Sequence = dr.GetInt32("Sequence"),
				CreatedAt = dr.GetDateTime("CreatedAt"),
				CreatedBy = dr.GetString("CreatedBy"),
				UpdatedAt = dr.GetDateTime("UpdatedAt"),
				UpdatedBy = dr.GetString("UpdatedBy"),
			};
		}

		private void AddInsertParametersWithValues(SqlCommand cmd, PotentialRiskDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, PotentialRiskDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		/// <summary>
		/// Insert and update both send this one parameter set. The identifier and the two
		/// timestamps are InputOutput, so their current DTO values go in and whatever the procedure
		/// assigns comes back; the rest are input only. AddWithValue infers the SQL type from each
		/// .NET value, so the DateTime fields go as SqlDbType.DateTime.
		/// </summary>
		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, PotentialRiskDTO data)
		{
			cmd.Parameters.AddWithValue("@PotentialRiskId", data.PotentialRiskId);
			cmd.Parameters["@PotentialRiskId"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@PotentialRiskCode", data.PotentialRiskCode);
			cmd.Parameters.AddWithValue("@RiskTitle", data.RiskTitle);
			cmd.Parameters.AddWithValue("@RiskDescription", data.RiskDescription);
			cmd.Parameters.AddWithValue("@IsVisible", data.IsVisible);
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
		/// Copies the three InputOutput values back onto the DTO. The direct casts require the
		/// procedure to leave each one non-null, because a DBNull value throws
		/// InvalidCastException. For example, an insert sent with PotentialRiskId 0 ends with
		/// whatever identifier the procedure wrote, say 42.
		/// </summary>
		private void UpdateDTOForManagedFields(SqlCommand cmd, PotentialRiskDTO data)
		{
			data.PotentialRiskId = (int)cmd.Parameters["@PotentialRiskId"].Value;
			data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}

		private enum Fieldset : byte
		{
			All,
			LightweightList
		}

		/// <summary>
		/// Registers the slot for the procedure's RETURN integer. It must be added before
		/// execution, and every public method's switch reads it under exactly this name.
		/// </summary>
		private void AddReturnParameter(SqlCommand cmd)
		{
			cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
			cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
		}

		/// <summary>
		/// Csla's ConnectionManager shares one open connection among nested callers that use the
		/// same connection string, and closes it when the last holder disposes it. The false
		/// argument tells it the string is a full connection string rather than a configured name.
		/// </summary>
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
