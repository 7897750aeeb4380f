/*
 * Reads and writes coding standard rows in SQL Server through stored procedures, running one
 * command per call on a connection from CSLA's ConnectionManager. Every public method builds its
 * command and attaches an integer return-value parameter. It then executes the command and maps
 * that code either to success or to a typed exception. Reads run inside a transaction scope that
 * is completed only after the code check passes, while writes run without one. Inserts and updates
 * send the DTO as parameters, copy the key and both timestamps back into that same DTO instance,
 * and return it.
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
	/// Holds no state besides the address manager, so each call opens and releases its own
	/// connection manager.
	/// </summary>
	public class CodingStandardRepository : ICodingStandardRepository
	{
		private readonly ConnectionAddressManager _addressManager;

		public CodingStandardRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// Returns every row the list procedure yields, or an empty list when there are none. A
		/// non-success return code throws instead, and the rows already read are discarded.
		/// </summary>
		public async Task<IList<CodingStandardDTO>> FetchListAsync()
		{
		    IList<CodingStandardDTO> list = new List<CodingStandardDTO>(); 
			
  			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
			    using (var connectionManager = GetConnectionManager())
		        {
		            using (var cmd = connectionManager.Connection.CreateCommand())
		            {
		                cmd.CommandText = "spCodingStandardList_Fetch";
		                cmd.CommandType = CommandType.StoredProcedure;
		                AddReturnParameter(cmd);
		                int returnValue;
						// The reader is disposed before the return value is read below, because
						// SqlClient only fills return and output parameters once the result set
						// has been closed.
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
		                {
		                    while (sdr.Read())
		                    {
			                    list.Add(LoadDTO(sdr, Fieldset.LightweightList));
		                    }
		                }
		                returnValue = (int) cmd.Parameters["@ReturnValue"].Value;

		                // Only Success lets the method continue. Any code besides the three
		                // listed, including ConcurrencyError, surfaces as
		                // UnknownReturnValueException.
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
			    // Reached only when nothing above threw, so a failed code check leaves the scope
			    // uncompleted.
			    ts.Complete();
			}

		    return list;
		}

		/// <summary>
		/// Returns null when the procedure yields no row and still reports Success. If more than
		/// one row comes back, only the first is loaded.
		/// </summary>
		public async Task<CodingStandardDTO> FetchAsync(int codingStandardId)
		{
		    CodingStandardDTO data = null; 
			
  			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
			    using (var connectionManager = GetConnectionManager())
		        {
		            using (var cmd = connectionManager.Connection.CreateCommand())
		            {
		                cmd.CommandText = "spCodingStandard_Fetch";
		                cmd.CommandType = CommandType.StoredProcedure;

		
		                cmd.Parameters.AddWithValue("@CodingStandardId", codingStandardId);
		                

						AddReturnParameter(cmd);
		                int returnValue;
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
		                {
		                    if (sdr.Read())
		                    {
			                    data = LoadDTO(sdr, Fieldset.All);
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
			    ts.Complete();
			}

		    return data;
		}
		
		
		/// <summary>
		/// Mutates and returns the same DTO: after a Success code, the procedure's values for the
		/// key, CreatedAt and UpdatedAt overwrite what was sent. A ConcurrencyError code is not
		/// handled here and falls to the default branch.
		/// </summary>
		public async Task<CodingStandardDTO> InsertAsync(CodingStandardDTO data)
		{
			using (var connectionManager = GetConnectionManager())
		    {
		        using (var cmd = connectionManager.Connection.CreateCommand())
		        {
		            cmd.CommandText = "spCodingStandard_Insert";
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
		/// Same flow and parameter set as InsertAsync, but the procedure may also answer
		/// ConcurrencyError. That becomes ConcurrencyException and leaves the DTO as it was sent.
		/// </summary>
		public async Task<CodingStandardDTO> UpdateAsync(CodingStandardDTO data)
		{
			using (var connectionManager = GetConnectionManager())
		    {
		        using (var cmd = connectionManager.Connection.CreateCommand())
		        {
		            cmd.CommandText = "spCodingStandard_Update";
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
		/// Sends only the key; nothing is read back except the return code.
		/// </summary>
		public async Task DeleteAsync(int codingStandardId)
		{
			using (var connectionManager = GetConnectionManager())
		    {
		        using (var cmd = connectionManager.Connection.CreateCommand())
		        {
		            cmd.CommandText = "spCodingStandard_Delete";
		            cmd.CommandType = CommandType.StoredProcedure;

		            
		            cmd.Parameters.AddWithValue("@CodingStandardId", codingStandardId);
		            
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
		/// Reads all six columns whatever fieldset is passed, so every result set handed to it must
		/// contain the audit columns as well as the id and name. SafeDataReader turns database
		/// nulls into type defaults.
		/// </summary>
		private CodingStandardDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			return new CodingStandardDTO
			{
				CodingStandardId = dr.GetInt32("CodingStandardId"),
				CodingStandardName = dr.GetString("CodingStandardName"),
				CreatedAt = dr.GetDateTime("CreatedAt"),
				CreatedBy = dr.GetString("CreatedBy"),
				UpdatedAt = dr.GetDateTime("UpdatedAt"),
				UpdatedBy = dr.GetString("UpdatedBy"),
			};
		}

		private void AddInsertParametersWithValues(SqlCommand cmd, CodingStandardDTO data)
		{
		    AddSharedInsertUpdateParametersWithValues(cmd, data);
		}

		private void AddUpdateParametersWithValues(SqlCommand cmd, CodingStandardDTO data)
		{
		    AddSharedInsertUpdateParametersWithValues(cmd, data);
		    
		}

		/// <summary>
		/// The key and both timestamps are InputOutput so the procedure can assign them on insert
		/// or change them on update, and UpdateDTOForManagedFields can copy them back. The name and
		/// both user fields are input only. The return parameter is added here, so InsertAsync and
		/// UpdateAsync must not add it again.
		/// </summary>
		private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, CodingStandardDTO data)
		{
			cmd.Parameters.AddWithValue("@CodingStandardId", data.CodingStandardId);
			cmd.Parameters["@CodingStandardId"].Direction = ParameterDirection.InputOutput;
			
			cmd.Parameters.AddWithValue("@CodingStandardName", data.CodingStandardName);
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
		/// Unboxes the three InputOutput values directly, so the procedure must leave each of them
		/// non-null; a DBNull value would fail the cast.
		/// </summary>
		private void UpdateDTOForManagedFields(SqlCommand cmd, CodingStandardDTO data)
		{
			data.CodingStandardId = (int)cmd.Parameters["@CodingStandardId"].Value;
			data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
			data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
		}
		private void AddReturnParameter(SqlCommand cmd)
		{
			cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
			cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
		}
		
		/// <summary>
		/// Passing false makes CSLA treat the string from the address manager as a full connection
		/// string rather than a configuration entry name. Each caller disposes the manager in its
		/// using block.
		/// </summary>
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
