/*
 * Reads and writes a language's data type conversion rows in SQL Server through stored procedures;
 * each call opens a CSLA connection manager and runs one command. Each public method attaches an
 * integer return-value parameter and turns the code the procedure returns into success or a typed
 * exception. The list read is filtered by language and runs in a transaction scope that is
 * completed only after that check. Inserts, updates and deletes run outside any scope. Inserts and
 * updates write the key and two timestamps back into the caller's DTO from InputOutput parameters.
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
	public class DataTypeConversionRepository : IDataTypeConversionRepository
	{
		private readonly ConnectionAddressManager _addressManager;

		public DataTypeConversionRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Loads every conversion the procedure returns for languageId, including audit columns,
		/// into a new list. An empty result gives an empty list, while a non-success code throws
		/// and the rows already read are dropped.
		/// </summary>
		public async Task<IList<DataTypeConversionDTO>> FetchListAsync(int languageId)
		{
		    IList<DataTypeConversionDTO> list = new List<DataTypeConversionDTO>(); 
			
  			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
			    using (var connectionManager = GetConnectionManager())
		        {
		            using (var cmd = connectionManager.Connection.CreateCommand())
		            {
		                cmd.CommandText = "spDataTypeConversionList_Fetch";
		                cmd.CommandType = CommandType.StoredProcedure;
		                cmd.Parameters.AddWithValue("@LanguageId", languageId);
		                AddReturnParameter(cmd);
		                int returnValue;
						// Disposing the reader first is required: SqlClient fills the return
						// parameter read below only after the result set is closed.
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
		                {
		                    while (sdr.Read())
		                    {
			                    list.Add(LoadDTO(sdr, Fieldset.All));
		                    }
		                }
		                returnValue = (int) cmd.Parameters["@ReturnValue"].Value;

		                switch (returnValue)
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
			    // Skipped when any branch above throws, so the scope is disposed without being
			    // completed.
			    ts.Complete();
			}

		    return list;
		}
		
		
		/// <summary>
		/// Returns the same instance it receives, with the key, CreatedAt and UpdatedAt replaced by
		/// the values the procedure set. A ConcurrencyError code here reaches the default branch.
		/// </summary>
		public async Task<DataTypeConversionDTO> InsertAsync(DataTypeConversionDTO data)
		{
			using (var connectionManager = GetConnectionManager())
		    {
		        using (var cmd = connectionManager.Connection.CreateCommand())
		        {
		            cmd.CommandText = "spDataTypeConversion_Insert";
		            cmd.CommandType = CommandType.StoredProcedure;
		            AddInsertParametersWithValues(cmd, data);

		            await cmd.ExecuteNonQueryAsync();

		            switch ((int) cmd.Parameters["@ReturnValue"].Value)
		            {
		                case (int) ReturnCode.UnknownDatabaseError:
		                    throw new UnknownDatabaseException();
		                case (int) ReturnCode.IncorrectRowCount:
		                    throw new IncorrectRowCountException();
		                case (int) ReturnCode.Success:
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
		/// Mirrors InsertAsync but also maps ConcurrencyError to ConcurrencyException, in which
		/// case the DTO keeps the values it was sent with.
		/// </summary>
		public async Task<DataTypeConversionDTO> UpdateAsync(DataTypeConversionDTO data)
		{
			using (var connectionManager = GetConnectionManager())
		    {
		        using (var cmd = connectionManager.Connection.CreateCommand())
		        {
		            cmd.CommandText = "spDataTypeConversion_Update";
		            cmd.CommandType = CommandType.StoredProcedure;
		            AddUpdateParametersWithValues(cmd, data);

		            await cmd.ExecuteNonQueryAsync();
		            switch ((int) cmd.Parameters["@ReturnValue"].Value)
		            {
		                case (int) ReturnCode.UnknownDatabaseError:
		                    throw new UnknownDatabaseException();
		                case (int) ReturnCode.IncorrectRowCount:
		                    throw new IncorrectRowCountException();
		                case (int) ReturnCode.ConcurrencyError:
		                    throw new ConcurrencyException();
		                case (int) ReturnCode.Success:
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
		/// Identifies the row by its key alone and reads back nothing but the return code.
		/// </summary>
		public async Task DeleteAsync(int dataTypeConversionId)
		{
			using (var connectionManager = GetConnectionManager())
		    {
		        using (var cmd = connectionManager.Connection.CreateCommand())
		        {
		            cmd.CommandText = "spDataTypeConversion_Delete";
		            cmd.CommandType = CommandType.StoredProcedure;

		            
		            cmd.Parameters.AddWithValue("@DataTypeConversionId", dataTypeConversionId);
		            
		            AddReturnParameter(cmd);
		            
		            await cmd.ExecuteNonQueryAsync();
		            switch ((int) cmd.Parameters["@ReturnValue"].Value)
		            {
		                case (int) ReturnCode.UnknownDatabaseError:
							throw new UnknownDatabaseException();
						case (int) ReturnCode.IncorrectRowCount:
							throw new IncorrectRowCountException();
						case (int) ReturnCode.Success:
							break;
						default:
							throw new UnknownReturnValueException();
		            }
		        }
		    }
		}
		
		/// <summary>
		/// The seven conversion columns are always read, and the four audit columns only for
		/// Fieldset.All, so a LightweightList read leaves them at the DTO's defaults. DataTypeId is
		/// read as a 16-bit value, the same width DataTypeRepository uses for that key.
		/// </summary>
		private DataTypeConversionDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			var
ret = new DataTypeConversionDTO
			{
				DataTypeConversionId = dr.GetInt32("DataTypeConversionId"),
				LanguageId = dr.GetInt32("LanguageId"),
				DataTypeId = dr.GetInt16("DataTypeId"),
				DataTypeNamingTemplate = dr.GetString("DataTypeNamingTemplate"),
				DataSizeNamingTemplate = dr.GetString("DataSizeNamingTemplate"),
				MaxSize = dr.GetInt32("MaxSize"),
				ExcessiveDataSizeNamingTemplate = dr.GetString("ExcessiveDataSizeNamingTemplate"),
			}

;
			if (fieldset == Fieldset.All)
			{
				ret.CreatedAt = dr.GetDateTime("CreatedAt");
				ret.CreatedBy = dr.GetString("CreatedBy");
				ret.UpdatedAt = dr.GetDateTime("UpdatedAt");
				ret.UpdatedBy = dr.GetString("UpdatedBy");
			}
			return ret;
		}

		private void AddInsertParametersWithValues(SqlCommand cmd, DataTypeConversionDTO data)
		{
		    AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, DataTypeConversionDTO data)
		{
		    AddSharedInsertUpdateParametersWithValues(cmd, data);
		    
		}

		/// <summary>
		/// LanguageId, DataTypeId, the three naming templates and MaxSize are input only. The key
		/// and both timestamps are InputOutput so the procedure's values can be copied back after
		/// execution. The return parameter is added here too, which is why InsertAsync and
		/// UpdateAsync do not call AddReturnParameter themselves.
		/// </summary>
		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DataTypeConversionDTO data)
		{
			cmd.Parameters.AddWithValue("@DataTypeConversionId", data.DataTypeConversionId);
			cmd.Parameters["@DataTypeConversionId"].Direction = ParameterDirection.InputOutput;
			
			cmd.Parameters.AddWithValue("@LanguageId", data.LanguageId);
			cmd.Parameters.AddWithValue("@DataTypeId", data.DataTypeId);
			cmd.Parameters.AddWithValue("@DataTypeNamingTemplate", data.DataTypeNamingTemplate);
			cmd.Parameters.AddWithValue("@DataSizeNamingTemplate", data.DataSizeNamingTemplate);
			cmd.Parameters.AddWithValue("@MaxSize", data.MaxSize);
			cmd.Parameters.AddWithValue("@ExcessiveDataSizeNamingTemplate", data.ExcessiveDataSizeNamingTemplate);
			cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
			cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
			cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
			cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
			cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
			
			AddReturnParameter(cmd);
		}

		private enum Fieldset : byte
		{
			All,
			LightweightList
		}

		/// <summary>
		/// Direct casts mean each InputOutput parameter must come back non-null. A DBNull value
		/// would throw InvalidCastException after the write has already run.
		/// </summary>
		private void UpdateDTOForManagedFields(SqlCommand cmd, DataTypeConversionDTO data)
		{
			data.DataTypeConversionId = (int)cmd.Parameters["@DataTypeConversionId"].Value;
			data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}
		private void AddReturnParameter(SqlCommand cmd)
		{
			// Named @ReturnValue because every method looks the code up by that name after
			// execution.
			cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
			cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
		}
		
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			// The false argument tells CSLA the string is a connection string, not a configuration
			// name.
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
