/*
 * Reads the full list of data types from SQL Server through one stored procedure on a CSLA-managed
 * connection. This runs inside a transaction scope that is completed only when the procedure
 * returns Success. Rows are loaded in the lightweight form, so each DTO carries just its 16-bit id
 * and its name.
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
	public class DataTypeRepository : IDataTypeRepository
	{
		private readonly ConnectionAddressManager _addressManager;

		public DataTypeRepository(ConnectionAddressManager addressManager)
		{
			_addressManager = addressManager;
		}

		/// <summary>
		/// An empty result gives an empty list. Any code other than Success throws, including
		/// ConcurrencyError, which falls to the default branch.
		/// </summary>
		public async Task<IList<DataTypeDTO>> FetchListAsync()
		{
		    IList<DataTypeDTO> list = new List<DataTypeDTO>(); 
			
  			using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
			{
			    using (var connectionManager = GetConnectionManager())
		        {
		            using (var cmd = connectionManager.Connection.CreateCommand())
		            {
		                cmd.CommandText = "spDataTypeList_Fetch";
		                cmd.CommandType = CommandType.StoredProcedure;
		                AddReturnParameter(cmd);
		                int returnValue;
						// The reader must be closed before @ReturnValue is read, because SqlClient
						// sets return parameters only after the result set is closed.
						using (var sdr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
		                {
		                    while (sdr.Read())
		                    {
			                    list.Add(LoadDTO(sdr, Fieldset.LightweightList));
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

		    return list;
		}
		private DataTypeDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
		{
			var
ret = new DataTypeDTO
			{
				DataTypeId = dr.GetInt16("DataTypeId"),
				DataTypeName = dr.GetString("DataTypeName"),
			}

;
			// Never true for FetchListAsync, the only caller, so CreatedAt, CreatedBy, UpdatedAt
			// and UpdatedBy stay at their defaults in listed DTOs.
			if (fieldset == Fieldset.All)
			{
				ret.CreatedAt = dr.GetDateTime("CreatedAt");
				ret.CreatedBy = dr.GetString("CreatedBy");
				ret.UpdatedAt = dr.GetDateTime("UpdatedAt");
				ret.UpdatedBy = dr.GetString("UpdatedBy");
			}
			return ret;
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
		
		private ConnectionManager<SqlConnection> GetConnectionManager()
		{
			// False makes CSLA use the string as a connection string rather than a configuration
			// name.
			return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
		}
	}
}
