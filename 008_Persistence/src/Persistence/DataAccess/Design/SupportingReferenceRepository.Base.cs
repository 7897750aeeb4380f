/*
 * Maps SupportingReferenceDTO records to SQL Server stored procedures for list, single fetch,
 * insert, update and delete. Every public method opens its connection through
 * GetConnectionManager, builds a stored-procedure command, and adds an @ReturnValue parameter.
 * After execution it turns the procedure's return code into an exception or carries on. The two
 * fetch methods run inside a transaction scope from TransactionScopeFactory and build DTOs with
 * LoadDTO. Insert and update share one parameter builder and then copy the id and timestamps that
 * the procedure writes back into the caller's DTO.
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
  public class SupportingReferenceRepository : ISupportingReferenceRepository
  {
    /// <summary>
    /// Holds the source of the connection string; GetConnectionManager asks it for a new one on
    /// every call rather than caching it.
    /// </summary>
    private readonly ConnectionAddressManager _addressManager;

    public SupportingReferenceRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }

    public async Task<IList<SupportingReferenceDTO>> FetchListAsync(int designVersionId)
    {
      IList<SupportingReferenceDTO> list = new List<SupportingReferenceDTO>();
      // Only the fetch methods open a scope, and it is completed only after the return code
      // passes, so a thrown exception disposes the scope uncompleted.
      using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (var connectionManager = GetConnectionManager())
        {
          using (var cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spSupportingReferenceList_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);
            AddReturnParameter(cmd);
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              // When no rows come back the result is an empty list, not null; list rows use the
              // lightweight field set, so their audit fields stay at DTO defaults.
              while (dr.Read())
                list.Add(LoadDTO(dr, Fieldset.LightweightList));
            }
            // Read only after the reader's using block, because SqlClient fills return and output
            // parameters once the reader is closed. Code 0 is success, 1 and 2 map to specific
            // exceptions, and any other nonzero value, for example 5, becomes
            // UnknownReturnValueException.
            var returnCode = (int)cmd.Parameters["@ReturnValue"].Value;
            if (returnCode == 1)
              throw new UnknownDatabaseException();
            else if (returnCode == 2)
              throw new IncorrectRowCountException();
            else if (returnCode != 0)
              throw new UnknownReturnValueException();
          }
        }
        ts.Complete();
      }
      return list;
    }

    public async Task<SupportingReferenceDTO> FetchAsync(int supportingReferenceId)
    {
      SupportingReferenceDTO data = null;
      using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (var connectionManager = GetConnectionManager())
        {
          using (var cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spSupportingReference_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@SupportingReferenceId", supportingReferenceId);
            AddReturnParameter(cmd);
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              // Only the first row is read; if the procedure returns none and code 0, the method
              // returns null.
              if (dr.Read())
                data = LoadDTO(dr, Fieldset.All);
            }
            var returnCode = (int)cmd.Parameters["@ReturnValue"].Value;
            if (returnCode == 1)
              throw new UnknownDatabaseException();
            else if (returnCode == 2)
              throw new IncorrectRowCountException();
            else if (returnCode != 0)
              throw new UnknownReturnValueException();
          }
        }
        ts.Complete();
      }
      return data;
    }

    public async Task<SupportingReferenceDTO> InsertAsync(SupportingReferenceDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spSupportingReference_Insert";
          cmd.CommandType = CommandType.StoredProcedure;
          // The helper also adds @ReturnValue, so no separate AddReturnParameter call is needed
          // here, unlike in the fetch and delete methods.
          AddInsertParametersWithValues(cmd, data);
          await cmd.ExecuteNonQueryAsync();
          var returnCode = (int)cmd.Parameters["@ReturnValue"].Value;
          if (returnCode == 1)
            throw new UnknownDatabaseException();
          else if (returnCode == 2)
            throw new IncorrectRowCountException();
          else if (returnCode != 0)
            throw new UnknownReturnValueException();
          // Reached only on return code 0; the same DTO instance passed in is changed and
          // returned.
          UpdateDTOForManagedFields(cmd, data);
        }
      }
      return data;
    }

    public async Task<SupportingReferenceDTO> UpdateAsync(SupportingReferenceDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spSupportingReference_Update";
          cmd.CommandType = CommandType.StoredProcedure;
          AddUpdateParametersWithValues(cmd, data);
          await cmd.ExecuteNonQueryAsync();
          var returnCode = (int)cmd.Parameters["@ReturnValue"].Value;
          // Besides the codes the other methods share, update maps code 3 to ConcurrencyException.
          if (returnCode == 1)
            throw new UnknownDatabaseException();
          else if (returnCode == 2)
            throw new IncorrectRowCountException();
          else if (returnCode == 3)
            throw new ConcurrencyException();
          else if (returnCode != 0)
            throw new UnknownReturnValueException();
          UpdateDTOForManagedFields(cmd, data);
        }
      }
      return data;
    }

    public async Task DeleteAsync(int supportingReferenceId)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spSupportingReference_Delete";
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.Parameters.AddWithValue("@SupportingReferenceId", supportingReferenceId);
          AddReturnParameter(cmd);
          await cmd.ExecuteNonQueryAsync();
          var returnCode = (int)cmd.Parameters["@ReturnValue"].Value;
          if (returnCode == 1)
            throw new UnknownDatabaseException();
          else if (returnCode == 2)
            throw new IncorrectRowCountException();
          else if (returnCode != 0)
            throw new UnknownReturnValueException();
        }
      }
    }

    /// <summary>
    /// Builds one DTO from the reader's current row; SafeDataReader turns database nulls into
    /// default values instead of throwing. LightweightList leaves CreatedAt, CreatedBy, UpdatedAt
    /// and UpdatedBy unset.
    /// </summary>
    private SupportingReferenceDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new SupportingReferenceDTO();
      data.SupportingReferenceId = dr.GetInt32("SupportingReferenceId");
      data.DesignVersionId = dr.GetInt32("DesignVersionId");
      data.SupportingReferenceDescription = dr.GetString("SupportingReferenceDescription");
      data.SupportingReferenceLink = dr.GetString("SupportingReferenceLink");
      if (fieldset == Fieldset.All)
      {
        data.CreatedAt = dr.GetDateTime("CreatedAt");
        data.CreatedBy = dr.GetString("CreatedBy");
        data.UpdatedAt = dr.GetDateTime("UpdatedAt");
        data.UpdatedBy = dr.GetString("UpdatedBy");
      }
      return data;
    }

    private void AddInsertParametersWithValues(SqlCommand cmd, SupportingReferenceDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddUpdateParametersWithValues(SqlCommand cmd, SupportingReferenceDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    /// <summary>
    /// Insert and update send the same set; the id, CreatedAt and UpdatedAt are InputOutput so the
    /// procedure can return generated or stamped values through them.
    /// </summary>
    private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, SupportingReferenceDTO data)
    {
      cmd.Parameters.AddWithValue("@SupportingReferenceId", data.SupportingReferenceId);
      cmd.Parameters["@SupportingReferenceId"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@DesignVersionId", data.DesignVersionId);
      cmd.Parameters.AddWithValue("@SupportingReferenceDescription", data.SupportingReferenceDescription);
      cmd.Parameters.AddWithValue("@SupportingReferenceLink", data.SupportingReferenceLink);
      cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
      cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
      cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
      cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
      AddReturnParameter(cmd);
    }

    /// <summary>
    /// The casts expect the procedure to have left an int and two DateTime values in these
    /// parameters; a database null here would make the cast throw.
    /// </summary>
    private void UpdateDTOForManagedFields(SqlCommand cmd, SupportingReferenceDTO data)
    {
      data.SupportingReferenceId = (int)cmd.Parameters["@SupportingReferenceId"].Value;
      data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
      data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
    }

    private void AddReturnParameter(SqlCommand cmd)
    {
      cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
      cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
    }

    /// <summary>
    /// In CSLA, false means the first argument is a connection string rather than a configuration
    /// entry name.
    /// </summary>
    private ConnectionManager<SqlConnection> GetConnectionManager()
    {
      return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("DBName"), false);
    }

    /// <summary>
    /// Chooses how many columns LoadDTO reads: All for single fetches, LightweightList for list
    /// fetches.
    /// </summary>
    private enum Fieldset : byte
    {
      All,
      LightweightList
    }
  }
}
