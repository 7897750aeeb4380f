/*
 * Persists language configurations, the per-coding-standard naming conventions and templates for
 * fields, properties, parameters and locals, through stored procedures on the "CalneDor" database.
 * Every method opens a CSLA connection manager, runs one procedure and then maps its integer
 * return value through the ReturnCode enum. Success continues, known failure codes throw dedicated
 * exceptions, and anything else throws UnknownReturnValueException. The list fetch runs inside a
 * transaction scope and builds DTOs with LoadDTO. Insert and Update share one parameter builder
 * whose InputOutput parameters carry the id and timestamps back into the DTO on success.
 */
using CalneDor.Core.Attributes;
using CalneDor.Core.Languages.DataAccess;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;

namespace CalneDor.Persistence.MSSQL.DataAccess.Languages
{
	/// <summary>
	/// Keeps only the address manager between calls; commands and connections live only for the
	/// duration of each method.
	/// </summary>
	public class LanguageConfigurationRepository : ILanguageConfigurationRepository
	{
		private readonly ConnectionAddressManager _addressManager;

		public LanguageConfigurationRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Returns all configurations the procedure yields for codingStandardId, in reader order.
		/// With a Success return and no rows, the result is an empty list.
		/// </summary>
		public async Task<IList<LanguageConfigurationDTO>> FetchListAsync(int codingStandardId)
		{
			IList<LanguageConfigurationDTO> list = new List<LanguageConfigurationDTO>();

			// The scope is completed only after the return code has been accepted, so any thrown
			// exception leaves it uncompleted on dispose.
			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spLanguageConfigurationList_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.AddWithValue("@CodingStandardId", codingStandardId);
						AddReturnParameter(cmd);
						// The reader wrapper yields defaults instead of throwing on NULL columns,
						// so a NULL template arrives as an empty string.
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							while (sdr.Read())
							{
								list.Add(LoadDTO(sdr, Fieldset.All));
							}
						}
						// Evaluated after the reader is disposed, because SqlClient only populates
						// the return parameter once the reader is closed; earlier the value is
						// null and the cast throws.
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
		/// Synchronous. On Success the passed DTO is mutated with the id and timestamps from the
		/// procedure and returned as the same instance.
		/// </summary>
		public LanguageConfigurationDTO Insert(LanguageConfigurationDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spLanguageConfiguration_Insert";
					cmd.CommandType = CommandType.StoredProcedure;
					AddInsertParametersWithValues(cmd, data);

					cmd.ExecuteNonQuery();
					// The row count from ExecuteNonQuery is ignored; only the return code decides
					// success.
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
		/// Same steps as Insert, plus ReturnCode.ConcurrencyError mapped to ConcurrencyException.
		/// The DTO's UpdatedAt is sent in and replaced by the procedure's output value on Success.
		/// </summary>
		public LanguageConfigurationDTO Update(LanguageConfigurationDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spLanguageConfiguration_Update";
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
		/// Sends only the id. A failed delete surfaces only through the exceptions in the switch.
		/// </summary>
		public void Delete(int languageConfigurationId)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spLanguageConfiguration_Delete";
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.AddWithValue("@LanguageConfigurationId", languageConfigurationId);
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
		/// Columns are looked up by name, so every name used here must be in the procedure's result
		/// set. LanguageCode and LanguageName are read from it but are not among the parameters
		/// sent on insert or update.
		/// </summary>
		private LanguageConfigurationDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			return new LanguageConfigurationDTO
			{
				LanguageConfigurationId = dr.GetInt32("LanguageConfigurationId"),
				CodingStandardId = dr.GetInt32("CodingStandardId"),
				LanguageId = dr.GetInt32("LanguageId"),
				LanguageCode = dr.GetString("LanguageCode"),
				LanguageName = dr.GetString("LanguageName"),
				ClassLevelFieldConventionId = dr.GetInt16("ClassLevelFieldConventionId"),
				ClassLevelFieldNamingTemplate = dr.GetString("ClassLevelFieldNamingTemplate"),
				ClassLevelPropertyConventionId = dr.GetInt16("ClassLevelPropertyConventionId"),
				ClassLevelPropertyNamingTemplate = dr.GetString("ClassLevelPropertyNamingTemplate"),
				MethodParameterConventionId = dr.GetInt16("MethodParameterConventionId"),
				MethodParameterNamingTemplate = dr.GetString("MethodParameterNamingTemplate"),
				LocalVariableConventionId = dr.GetInt16("LocalVariableConventionId"),
				LocalVariableNamingTemplate = dr.GetString("LocalVariableNamingTemplate"),
				CreatedAt = dr.GetDateTime("CreatedAt"),
				CreatedBy = dr.GetString("CreatedBy"),
				UpdatedAt = dr.GetDateTime("UpdatedAt"),
				UpdatedBy = dr.GetString("UpdatedBy"),
			};
		}

		/// <summary>
		/// Delegates to the shared builder; inserts and updates currently send the same parameters.
		/// </summary>
		private void AddInsertParametersWithValues(SqlCommand cmd, LanguageConfigurationDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, LanguageConfigurationDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		/// <summary>
		/// Sends the id, the parent and language ids, the four convention id and template pairs,
		/// and audit fields. The id and both timestamps are InputOutput so the procedure's values
		/// can be read back. SqlClient treats a parameter whose Value is a null string as omitted,
		/// not as SQL NULL.
		/// </summary>
		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, LanguageConfigurationDTO data)
		{
			cmd.Parameters.AddWithValue("@LanguageConfigurationId", data.LanguageConfigurationId);
			cmd.Parameters["@LanguageConfigurationId"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CodingStandardId", data.CodingStandardId);
			cmd.Parameters.AddWithValue("@LanguageId", data.LanguageId);
			cmd.Parameters.AddWithValue("@ClassLevelFieldConventionId", data.ClassLevelFieldConventionId);
			cmd.Parameters.AddWithValue("@ClassLevelFieldNamingTemplate", data.ClassLevelFieldNamingTemplate);
			cmd.Parameters.AddWithValue("@ClassLevelPropertyConventionId", data.ClassLevelPropertyConventionId);
			cmd.Parameters.AddWithValue("@ClassLevelPropertyNamingTemplate", data.ClassLevelPropertyNamingTemplate);
			cmd.Parameters.AddWithValue("@MethodParameterConventionId", data.MethodParameterConventionId);
			cmd.Parameters.AddWithValue("@MethodParameterNamingTemplate", data.MethodParameterNamingTemplate);
			cmd.Parameters.AddWithValue("@LocalVariableConventionId", data.LocalVariableConventionId);
			cmd.Parameters.AddWithValue("@LocalVariableNamingTemplate", data.LocalVariableNamingTemplate);
			cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
			cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
			cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
			cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
			// Added last here, so callers of this builder must not add the return parameter again.
			AddReturnParameter(cmd);
		}

		/// <summary>
		/// Only called on Success. A DBNull left in any of these parameters would make its cast
		/// throw.
		/// </summary>
		private void UpdateDTOForManagedFields(SqlCommand cmd, LanguageConfigurationDTO data)
		{
			data.LanguageConfigurationId = (int)cmd.Parameters["@LanguageConfigurationId"].Value;
			data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}

		private enum Fieldset : byte
		{
			All,
			LightweightList
		}

		/// <summary>
		/// Captures the procedure's RETURN integer, which each method maps through ReturnCode.
		/// </summary>
		private void AddReturnParameter(SqlCommand cmd)
		{
			cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
			cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
		}

		/// <summary>
		/// Shares one open connection per connection string through CSLA's reference counting;
		/// false marks the argument as a full connection string, not a configuration name.
		/// </summary>
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
