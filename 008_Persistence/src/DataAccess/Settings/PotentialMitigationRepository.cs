/*
 * Persists the potential mitigations attached to a potential risk through stored procedures on the
 * "CalneDor" database. Each method opens a CSLA connection manager, runs one procedure and maps
 * the integer return value through ReturnCode: Success continues, known codes throw dedicated
 * exceptions, and anything else throws UnknownReturnValueException. The list fetch runs in a
 * transaction scope and maps rows with LoadDTO. Insert and Update share a parameter builder, and
 * on Success they copy the id and timestamps back from its InputOutput parameters into the same
 * DTO.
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
	/// <summary>
	/// Holds only the address manager; each method creates and disposes its own command.
	/// </summary>
	public class PotentialMitigationRepository : IPotentialMitigationRepository
	{
		private readonly ConnectionAddressManager _addressManager;

		public PotentialMitigationRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Returns the mitigations for potentialRiskId in the order the reader yields them. An
		/// empty result with Success gives an empty list.
		/// </summary>
		public async Task<IList<PotentialMitigationDTO>> FetchListAsync(int potentialRiskId)
		{
			IList<PotentialMitigationDTO> list = new List<PotentialMitigationDTO>();

			// Completed only after the return code passes, so a thrown exception leaves the scope
			// uncompleted when disposed.
			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spPotentialMitigationList_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.AddWithValue("@PotentialRiskId", potentialRiskId);
						AddReturnParameter(cmd);
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							while (sdr.Read())
							{
								list.Add(LoadDTO(sdr, Fieldset.All));
							}
						}
						// Read once the reader's using block has closed it, since SqlClient
						// populates the return parameter only then.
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

			return list;
		}

		/// <summary>
		/// Synchronous. On Success the passed DTO gains the procedure's id and timestamps and is
		/// returned as the same instance.
		/// </summary>
		public PotentialMitigationDTO Insert(PotentialMitigationDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spPotentialMitigation_Insert";
					cmd.CommandType = CommandType.StoredProcedure;
					AddInsertParametersWithValues(cmd, data);

					// The affected-row count is discarded; the return code alone signals success.
					cmd.ExecuteNonQuery();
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

		/// <summary>
		/// Adds ReturnCode.ConcurrencyError, mapped to ConcurrencyException, to the Insert flow.
		/// The DTO's UpdatedAt is sent in and overwritten by the output value on Success.
		/// </summary>
		public PotentialMitigationDTO Update(PotentialMitigationDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spPotentialMitigation_Update";
					cmd.CommandType = CommandType.StoredProcedure;
					AddUpdateParametersWithValues(cmd, data);

					cmd.ExecuteNonQuery();
					switch ((int)cmd.Parameters["@ReturnValue"].Value)
					{
						case (int)ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int)ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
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
		/// Sends only the id; failure shows up solely as an exception from the switch.
		/// </summary>
		public void Delete(int potentialMitigationId)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spPotentialMitigation_Delete";
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.AddWithValue("@PotentialMitigationId", potentialMitigationId);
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
		/// Looks columns up by name, so the list procedure must return every one of them. NULL
		/// values arrive as defaults, such as false for IsVisible and 0 for Sequence, because of
		/// the reader wrapper.
		/// </summary>
		private PotentialMitigationDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			return new PotentialMitigationDTO
			{
				PotentialMitigationId = dr.GetInt32("PotentialMitigationId"),
				PotentialMitigationCode = dr.GetString("PotentialMitigationCode"),
				PotentialRiskId = dr.GetInt32("PotentialRiskId"),
				MitigationTitle = dr.GetString("MitigationTitle"),
				MitigationApplicability = dr.GetString("MitigationApplicability"),
				MitigationDescription = dr.GetString("MitigationDescription"),
				IsVisible = dr.GetBoolean("IsVisible"),
				Sequence = dr.GetInt32("Sequence"),
				CreatedAt = dr.GetDateTime("CreatedAt"),
				CreatedBy = dr.GetString("CreatedBy"),
				UpdatedAt = dr.GetDateTime("UpdatedAt"),
				UpdatedBy = dr.GetString("UpdatedBy"),
			};
		}

		/// <summary>
		/// Delegates to the shared builder; inserts and updates send the same parameter list.
		/// </summary>
		private void AddInsertParametersWithValues(SqlCommand cmd, PotentialMitigationDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, PotentialMitigationDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		/// <summary>
		/// Besides the risk id and text fields, IsVisible and Sequence go in as plain inputs. The
		/// id and both timestamps are InputOutput so the procedure's values can be read back after
		/// execution. A null string Value is treated by SqlClient as an omitted parameter, not SQL
		/// NULL.
		/// </summary>
		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, PotentialMitigationDTO data)
		{
			cmd.Parameters.AddWithValue("@PotentialMitigationId", data.PotentialMitigationId);
			cmd.Parameters["@PotentialMitigationId"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@PotentialMitigationCode", data.PotentialMitigationCode);
			cmd.Parameters.AddWithValue("@PotentialRiskId", data.PotentialRiskId);
			cmd.Parameters.AddWithValue("@MitigationTitle", data.MitigationTitle);
			cmd.Parameters.AddWithValue("@MitigationApplicability", data.MitigationApplicability);
			cmd.Parameters.AddWithValue("@MitigationDescription", data.MitigationDescription);
			cmd.Parameters.AddWithValue("@IsVisible", data.IsVisible);
			cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
			cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
			cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
			cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
			cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
			// Added inside the builder, so callers must not add the return parameter a second
			// time.
			AddReturnParameter(cmd);
		}

		/// <summary>
		/// Only called on Success. A DBNull in any of the three parameters would make its cast
		/// throw.
		/// </summary>
		private void UpdateDTOForManagedFields(SqlCommand cmd, PotentialMitigationDTO data)
		{
			data.PotentialMitigationId = (int)cmd.Parameters["@PotentialMitigationId"].Value;
			data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}

		private enum Fieldset : byte
		{
			All,
			LightweightList
		}

		/// <summary>
		/// Receives the procedure's RETURN integer, which each method maps through ReturnCode.
		/// </summary>
		private void AddReturnParameter(SqlCommand cmd)
		{
			cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
			cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
		}

		/// <summary>
		/// CSLA reuses one open connection per connection string and closes it when the last
		/// manager is disposed; false marks the argument as a full connection string.
		/// </summary>
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
