/*
 * Reads language definitions for a coding standard through a single list procedure on the
 * "CalneDor" database. Each row joins a language configuration's naming conventions with the
 * owning language's separators, operators and code. FetchListAsync runs the procedure inside a
 * transaction scope, maps rows with LoadDTO, and then maps the return value through ReturnCode to
 * success or an exception. The repository only reads; it has no insert, update or delete.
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
	public class LanguageDefinitionRepository : ILanguageDefinitionRepository
	{
		private readonly ConnectionAddressManager _addressManager;

		public LanguageDefinitionRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Returns rows in reader order. An empty result with a Success code yields an empty list,
		/// and any non-Success code discards the rows by throwing.
		/// </summary>
		public async Task<IList<LanguageDefinitionDTO>> FetchListAsync(int codingStandardId)
		{
			IList<LanguageDefinitionDTO> list = new List<LanguageDefinitionDTO>();

			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
				using (var connectionManager = GetConnectionManager())
				{
					using (var cmd = connectionManager.Connection.CreateCommand())
					{
						cmd.CommandText = "spLanguageDefinitionList_Fetch";
						cmd.CommandType = CommandType.StoredProcedure;
						cmd.Parameters.AddWithValue("@CodingStandardId", codingStandardId);
						AddReturnParameter(cmd);
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
						{
							while (sdr.Read())
							{
								list.Add(LoadDTO(sdr, Fieldset.All));
							}
						}
						// Read after the reader is disposed, because SqlClient fills the return
						// parameter only once the reader has been closed.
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
		/// Each name must exist in the procedure's result set; the reader wrapper returns defaults
		/// for NULL values but throws for a missing name.
		/// </summary>
		private LanguageDefinitionDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			return new LanguageDefinitionDTO
			{
				LanguageConfigurationId = dr.GetInt32("LanguageConfigurationId"),
				ClassLevelFieldConventionId = dr.GetInt16("ClassLevelFieldConventionId"),
				ClassLevelFieldNamingTemplate = dr.GetString("ClassLevelFieldNamingTemplate"),
				ClassLevelPropertyConventionId = dr.GetInt16("ClassLevelPropertyConventionId"),
				ClassLevelPropertyNamingTemplate = dr.GetString("ClassLevelPropertyNamingTemplate"),
				MethodParameterConventionId = dr.GetInt16("MethodParameterConventionId"),
				MethodParameterNamingTemplate = dr.GetString("MethodParameterNamingTemplate"),
				LocalVariableConventionId = dr.GetInt16("LocalVariableConventionId"),
				LocalVariableNamingTemplate = dr.GetString("LocalVariableNamingTemplate"),
				ParameterSeparator = dr.GetString("ParameterSeparator"),
				ObjectToPropertySeparator = dr.GetString("ObjectToPropertySeparator"),
				ParameterDefinitionTemplate = dr.GetString("ParameterDefinitionTemplate"),
				LogicalANDOperator = dr.GetString("LogicalANDOperator"),
				LogicalOROperator = dr.GetString("LogicalOROperator"),
				EqualityOperator = dr.GetString("EqualityOperator"),
				LanguageId = dr.GetInt32("LanguageId"),
				LanguageCode = dr.GetString("LanguageCode"),
			};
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
		/// CSLA reuses one open connection per connection string and closes it when the last
		/// manager is disposed; false means the argument is a full connection string.
		/// </summary>
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
