/*
 * Reads and writes risk declarations attached to a design version through SQL Server stored
 * procedures, converting rows to and from RiskDeclarationDTO. Every operation here is
 * asynchronous, including the writes. Both reads run inside a transaction scope that is completed
 * only after the return code is checked. The list read asks LoadDTO for a reduced column set that
 * leaves out the audit fields, while the single fetch loads everything. Insert and update share
 * one parameter builder whose input-output parameters let the procedure return the stored id and
 * timestamps, which are then copied into the DTO passed in and returned.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core.Design.DataAccess;


namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
  public class RiskDeclarationRepository : IRiskDeclarationRepository
  {
    private enum Fieldset : byte
    {
      All,
      LightweightList,
    }

    private readonly ConnectionAddressManager _addressManager;
    public RiskDeclarationRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }


    /// <summary>
    /// Builds lightweight DTOs, so each list item has default CreatedAt, CreatedBy, UpdatedAt and
    /// UpdatedBy; callers needing audit data must use FetchAsync.
    /// </summary>
    public async Task<IList<RiskDeclarationDTO>> FetchListAsync(int designVersionId)
    {
      IList<RiskDeclarationDTO> list = new List<RiskDeclarationDTO>();
      using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (var connectionManager = GetConnectionManager())
        {
          using (var cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spRiskDeclarationList_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);
            // Registered before execution so the procedure's return code has somewhere to land.
            AddReturnParameter(cmd);
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              while (dr.Read())
              {
                list.Add(LoadDTO(dr, Fieldset.LightweightList));
              }
            }
            // Return values appear only after the reader is closed, which is why this follows the
            // reader's using block.
            var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
            // 0 is success, 1 a database error and 2 a row-count error; any other code, such as 5,
            // throws UnknownReturnValueException.
            switch (returnValue)
            {
              case 1: throw new UnknownDatabaseException();
              case 2: throw new IncorrectRowCountException();
              case 0: break;
              default: throw new UnknownReturnValueException();
            }
          }
        }
        // Called only on the success path; a thrown code leaves the scope uncompleted.
        ts.Complete();
      }      
      return list;
    }

    /// <summary>
    /// Returns null when the procedure yields no row and the code is 0; only the first row is read
    /// if more are returned.
    /// </summary>
    public async Task<RiskDeclarationDTO> FetchAsync(int riskDeclarationId)
    {
      RiskDeclarationDTO data = null;
      using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (var connectionManager = GetConnectionManager())
        {
          using (var cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spRiskDeclaration_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@RiskDeclarationId", riskDeclarationId);
            AddReturnParameter(cmd);
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              if (dr.Read())
              {
                // Uses the full fieldset, unlike the list fetch, so audit columns are populated.
                data = LoadDTO(dr, Fieldset.All);
              }
            }
            var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
            switch (returnValue)
            {
              case 1: throw new UnknownDatabaseException();
              case 2: throw new IncorrectRowCountException();
              case 0: break;
              default: throw new UnknownReturnValueException();
            }
          }
        }
        ts.Complete();
      }      
      return data;
    }

    /// <summary>
    /// Awaits execution, then fills the DTO's id and timestamps from the output parameters and
    /// returns the same instance.
    /// </summary>
    public async Task<RiskDeclarationDTO> InsertAsync(RiskDeclarationDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spRiskDeclaration_Insert";
          cmd.CommandType = CommandType.StoredProcedure;
          AddInsertParametersWithValues(cmd, data);
          await cmd.ExecuteNonQueryAsync();
          var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
          switch (returnValue)
          {
            case 1: throw new UnknownDatabaseException();
            case 2: throw new IncorrectRowCountException();
            case 0:
              // Reached only for code 0, so a failed insert leaves the DTO unchanged.
              UpdateDTOForManagedFields(cmd, data);
              break;
            default: throw new UnknownReturnValueException();
          }
        }
      }
      return data;
    }

    /// <summary>
    /// Uses the same parameters as insert; the update procedure's code 3 becomes a
    /// ConcurrencyException.
    /// </summary>
    public async Task<RiskDeclarationDTO> UpdateAsync(RiskDeclarationDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spRiskDeclaration_Update";
          cmd.CommandType = CommandType.StoredProcedure;
          AddUpdateParametersWithValues(cmd, data);
          await cmd.ExecuteNonQueryAsync();
          var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
          switch (returnValue)
          {
            case 1: throw new UnknownDatabaseException();
            case 2: throw new IncorrectRowCountException();
            case 3: throw new ConcurrencyException();
            case 0:
              UpdateDTOForManagedFields(cmd, data);
              break;
            default: throw new UnknownReturnValueException();
          }
        }
      }
      return data;
    }

    /// <summary>
    /// Only codes 0, 1 and 2 are recognised; a 3 here reaches the default branch.
    /// </summary>
    public async Task DeleteAsync(int riskDeclarationId)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spRiskDeclaration_Delete";
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.Parameters.AddWithValue("@RiskDeclarationId", riskDeclarationId);
          AddReturnParameter(cmd);
          await cmd.ExecuteNonQueryAsync();
          var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
          switch (returnValue)
          {
            case 1: throw new UnknownDatabaseException();
            case 2: throw new IncorrectRowCountException();
            case 0: break;
            default: throw new UnknownReturnValueException();
          }
        }
      }
    }


    /// <summary>
    /// The fieldset argument decides whether the four audit columns are read; the other six are
    /// always loaded.
    /// </summary>
    private RiskDeclarationDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new RiskDeclarationDTO();
      data.RiskDeclarationId = dr.GetInt32("RiskDeclarationId");
      data.DesignVersionId = dr.GetInt32("DesignVersionId");
      data.RiskTitle = dr.GetString("RiskTitle");
      data.RiskDescription = dr.GetString("RiskDescription");
      data.MitigationDescription = dr.GetString("MitigationDescription");
      data.Sequence = dr.GetInt32("Sequence");
      // With LightweightList these columns are never touched, so the result set from the list
      // procedure need not contain them.
      if (fieldset == Fieldset.All)
      {
        data.CreatedAt = dr.GetDateTime("CreatedAt");
        data.CreatedBy = dr.GetString("CreatedBy");
        data.UpdatedAt = dr.GetDateTime("UpdatedAt");
        data.UpdatedBy = dr.GetString("UpdatedBy");
      }
      return data;
    }

    private void AddInsertParametersWithValues(SqlCommand cmd, RiskDeclarationDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddUpdateParametersWithValues(SqlCommand cmd, RiskDeclarationDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, RiskDeclarationDTO data)
    {
      // Sent as input-output so the insert procedure can return the new identity; a DTO sent with
      // id 0 comes back holding whatever id the procedure writes.
      cmd.Parameters.AddWithValue("@RiskDeclarationId", data.RiskDeclarationId);
      cmd.Parameters["@RiskDeclarationId"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@DesignVersionId", data.DesignVersionId);
      cmd.Parameters.AddWithValue("@RiskTitle", data.RiskTitle);
      cmd.Parameters.AddWithValue("@RiskDescription", data.RiskDescription);
      cmd.Parameters.AddWithValue("@MitigationDescription", data.MitigationDescription);
      cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
      cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
      // CreatedAt and UpdatedAt travel both ways, so the values the procedure writes overwrite the
      // caller's.
      cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
      cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
      cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
      // Added last so the return-code check after execution can read it.
      AddReturnParameter(cmd);
    }

    // Update data transfer object with any changes made
    // by the database server.
    private void UpdateDTOForManagedFields(SqlCommand cmd, RiskDeclarationDTO data)
    {
      // The procedure must set all three outputs on success; casting DBNull to int or DateTime
      // throws InvalidCastException.
      data.RiskDeclarationId = (int)cmd.Parameters["@RiskDeclarationId"].Value;
      data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
      data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
    }

    private void AddReturnParameter(SqlCommand cmd)
    {
      // ReturnValue direction captures the integer from the procedure's RETURN statement, which
      // each caller casts to int.
      cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
      cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
    }


    private ConnectionManager<SqlConnection> GetConnectionManager()
    {
      // With false, CSLA treats the argument as a full connection string, and managers opened with
      // the same string share one connection until the last is disposed.
      return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
    }
  }
}
