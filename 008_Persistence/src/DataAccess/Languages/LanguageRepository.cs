/*
 * Stores and retrieves languages, each with its code, name, separators, parameter template and
 * logical and equality operator strings, through stored procedures on the "CalneDor" database.
 * Fetch methods run inside a transaction scope and build DTOs with LoadDTO. Every method, reads
 * and writes alike, maps the procedure's integer return value through ReturnCode, either
 * continuing or throwing. Unlike the synchronous repositories alongside it, all write methods here
 * are asynchronous. InsertAsync and UpdateAsync share one parameter builder whose InputOutput
 * parameters return the id and timestamps into the DTO.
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
	/// Keeps only the address manager; each call creates its own command.
	/// </summary>
	public class LanguageRepository : ILanguageRepository
	{
		private readonly ConnectionAddressManager _addressManager;

		public LanguageRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Fetches every language, with no filter parameter. An empty result with Success gives an
		/// empty list.
		/// </summary>
		public async Task<IList<LanguageDTO>> FetchListAsync()
		{
			IList<LanguageDTO> list = new List<LanguageDTO>();

			// Complete runs only after a Success code, so an exception disposes the scope
			// uncompleted.
			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spLanguageList_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						AddReturnParameter(cmd);
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							while (sdr.Read())
							{
								list.Add(LoadDTO(sdr, Fieldset.LightweightList));
							}
						}
						// Checked after the reader closes; SqlClient fills the return parameter
						// only at that point.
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
		/// Returns null when the procedure yields no row with a Success code. When it yields
		/// several rows, only the first is mapped.
		/// </summary>
		public async Task<LanguageDTO> FetchAsync(int languageId)
		{
			LanguageDTO data = null;

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spLanguage_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.AddWithValue("@LanguageId", languageId);
						AddReturnParameter(cmd);
						// The reader wrapper substitutes defaults for NULL columns rather than
						// throwing.
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							if (sdr.Read())
							{
								data = LoadDTO(sdr, Fieldset.All);
							}
						}
						// The reader has been disposed by now, which is what makes the return
						// value readable; an exception here discards any row already loaded.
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
		/// On Success, the passed DTO is mutated with the id and timestamps from the procedure and
		/// returned as the same instance.
		/// </summary>
		public async Task<LanguageDTO> InsertAsync(LanguageDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spLanguage_Insert";
					cmd.CommandType = CommandType.StoredProcedure;
					AddInsertParametersWithValues(cmd, data);

					// The affected-row count is ignored; only the return code decides the outcome.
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

		/// <summary>
		/// Same flow as InsertAsync, with ReturnCode.ConcurrencyError mapped to
		/// ConcurrencyException. The DTO's UpdatedAt is sent in and is replaced by the procedure's
		/// output value on Success.
		/// </summary>
		public async Task<LanguageDTO> UpdateAsync(LanguageDTO data)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spLanguage_Update";
					cmd.CommandType = CommandType.StoredProcedure;
					AddUpdateParametersWithValues(cmd, data);

					await cmd.ExecuteNonQueryAsync();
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
		/// Sends only the id. Callers learn of failure only through the exceptions the switch
		/// throws.
		/// </summary>
		public async Task DeleteAsync(int languageId)
		{
			using (var connectionManager = GetConnectionManager())
			{
				using (var cmd = connectionManager.Connection.CreateCommand())
				{
					cmd.CommandText = "spLanguage_Delete";
					cmd.CommandType = CommandType.StoredProcedure;
					cmd.Parameters.AddWithValue("@LanguageId", languageId);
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
		/// Columns are read by name, so both fetch procedures must return every name used here; a
		/// missing name throws from the reader.
		/// </summary>
		private LanguageDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			return new LanguageDTO
			{
				LanguageId = dr.GetInt32("LanguageId"),
				LanguageCode = dr.GetString("LanguageCode"),
				LanguageName = dr.GetString("LanguageName"),
				ParameterSeparator = dr.GetString("ParameterSeparator"),
				ObjectToPropertySeparator = dr.GetString("ObjectToPropertySeparator"),
				ParameterDefinitionTemplate = dr.GetString("ParameterDefinitionTemplate"),
				LogicalANDOperator = dr.GetString("LogicalANDOperator"),
				LogicalOROperator = dr.GetString("LogicalOROperator"),
				EqualityOperator = dr.GetString("EqualityOperator"),
				CreatedAt = dr.GetDateTime("CreatedAt"),
				CreatedBy = dr.GetString("CreatedBy"),
				UpdatedAt = dr.GetDateTime("UpdatedAt"),
				UpdatedBy = dr.GetString("UpdatedBy"),
			};
		}

		/// <summary>
		/// Delegates to the shared builder, so inserts and updates send the same parameters.
		/// </summary>
		private void AddInsertParametersWithValues(SqlCommand cmd, LanguageDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, LanguageDTO data)
		{
			AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		/// <summary>
		/// The id and both timestamps are InputOutput so UpdateDTOForManagedFields can read back
		/// what the procedure wrote. The other values are plain inputs whose SQL types AddWithValue
		/// infers from the CLR values. A null string Value is treated as an omitted parameter, not
		/// SQL NULL.
		/// </summary>
		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, LanguageDTO data)
		{
			cmd.Parameters.AddWithValue("@LanguageId", data.LanguageId);
			cmd.Parameters["@LanguageId"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@LanguageCode", data.LanguageCode);
			cmd.Parameters.AddWithValue("@LanguageName", data.LanguageName);
			cmd.Parameters.AddWithValue("@ParameterSeparator", data.ParameterSeparator);
			cmd.Parameters.AddWithValue("@ObjectToPropertySeparator", data.ObjectToPropertySeparator);
			cmd.Parameters.AddWithValue("@ParameterDefinitionTemplate", data.ParameterDefinitionTemplate);
			cmd.Parameters.AddWithValue("@LogicalANDOperator", data.LogicalANDOperator);
			cmd.Parameters.AddWithValue("@LogicalOROperator", data.LogicalOROperator);
			cmd.Parameters.AddWithValue("@EqualityOperator", data.EqualityOperator);
			cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
			cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
			cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
			cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
			// Added inside the builder, so InsertAsync and UpdateAsync must not add it again.
			AddReturnParameter(cmd);
		}

		/// <summary>
		/// Runs only on Success. Each cast throws if the procedure left DBNull in that parameter.
		/// </summary>
		private void UpdateDTOForManagedFields(SqlCommand cmd, LanguageDTO data)
		{
			data.LanguageId = (int)cmd.Parameters["@LanguageId"].Value;
			data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}

		private enum Fieldset : byte
		{
			All,
			LightweightList
		}

		/// <summary>
		/// Receives the procedure's RETURN integer, which every method maps through ReturnCode.
		/// </summary>
		private void AddReturnParameter(SqlCommand cmd)
		{
			cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
			cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
		}

		/// <summary>
		/// CSLA shares one open connection per connection string with reference counting; false
		/// marks the argument as a full connection string rather than a configuration name.
		/// </summary>
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
