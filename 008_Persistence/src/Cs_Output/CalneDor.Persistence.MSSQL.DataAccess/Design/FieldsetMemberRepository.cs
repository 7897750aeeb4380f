/*
 * Reads and writes fieldset member rows through SQL Server stored procedures, mapping each row to
 * and from a FieldsetMemberDTO. Every public method follows the same path. It gets a CSLA
 * connection manager for the configured connection string, builds a stored procedure command with
 * a return-value parameter and executes it. It then turns the procedure's integer return code into
 * either success or a specific exception. Reads run inside a transaction scope that is completed
 * only after the code is checked, while writes open no scope of their own; insert and update
 * round-trip the id and timestamps and copy the server's values back into the DTO they return.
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
  public class FieldsetMemberRepository : IFieldsetMemberRepository
  {
    private enum Fieldset : byte
    {
      All,
      LightweightList,
    }

    private readonly ConnectionAddressManager _addressManager;
    public FieldsetMemberRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }


    /// <summary>
    /// Returns one DTO per row the list procedure yields for the fieldset, in reader order; no rows
    /// gives an empty list, never null.
    /// </summary>
    public async Task<IList<FieldsetMemberDTO>> FetchListAsync(int fieldsetId)
    {
      IList<FieldsetMemberDTO> list = new List<FieldsetMemberDTO>();
      using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (var connectionManager = GetConnectionManager())
        {
          using (var cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spFieldsetMemberList_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@FieldsetId", fieldsetId);
            // The return parameter must be registered before execution so the procedure's code can
            // be read back afterwards.
            AddReturnParameter(cmd);
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              while (dr.Read())
              {
                list.Add(LoadDTO(dr, Fieldset.All));
              }
            }
            // SqlClient fills return and output parameters only once the reader is closed, which
            // is why this read comes after the reader's using block rather than inside it.
            var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
            // Return code contract used by every procedure here: 0 is success, 1 a database error
            // and 2 an unexpected row count; any other value, for example 7, throws
            // UnknownReturnValueException.
            switch (returnValue)
            {
              case 1: throw new UnknownDatabaseException();
              case 2: throw new IncorrectRowCountException();
              case 0: break;
              default: throw new UnknownReturnValueException();
            }
          }
        }
        // Reached only when the code was 0; any exception above skips Complete, so the scope is
        // disposed uncompleted.
        ts.Complete();
      }      
      return list;
    }

    /// <summary>
    /// Mutates and returns the same DTO instance, so a caller holding the reference sees the
    /// server-assigned id and timestamps.
    /// </summary>
    public FieldsetMemberDTO Insert(FieldsetMemberDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldsetMember_Insert";
          cmd.CommandType = CommandType.StoredProcedure;
          AddInsertParametersWithValues(cmd, data);
          cmd.ExecuteNonQuery();
          var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
          switch (returnValue)
          {
            case 1: throw new UnknownDatabaseException();
            case 2: throw new IncorrectRowCountException();
            case 0:
              // Managed fields are copied back only on success; when a code throws, the DTO keeps
              // its pre-call values.
              UpdateDTOForManagedFields(cmd, data);
              break;
            default: throw new UnknownReturnValueException();
          }
        }
      }
      return data;
    }

    /// <summary>
    /// Sends the same parameters as Insert; the update procedure's extra code 3 surfaces as a
    /// ConcurrencyException.
    /// </summary>
    public FieldsetMemberDTO Update(FieldsetMemberDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldsetMember_Update";
          cmd.CommandType = CommandType.StoredProcedure;
          AddUpdateParametersWithValues(cmd, data);
          cmd.ExecuteNonQuery();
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
    /// Code 3 has no special case here and falls through to UnknownReturnValueException.
    /// </summary>
    public void Delete(int fieldsetMemberId)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldsetMember_Delete";
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.Parameters.AddWithValue("@FieldsetMemberId", fieldsetMemberId);
          AddReturnParameter(cmd);
          cmd.ExecuteNonQuery();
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
    /// CSLA's SafeDataReader returns defaults such as an empty string or zero for database nulls,
    /// so nullable columns load as those defaults instead of throwing.
    /// </summary>
    private FieldsetMemberDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new FieldsetMemberDTO();
      data.FieldsetMemberId = dr.GetInt32("FieldsetMemberId");
      data.FieldsetId = dr.GetInt32("FieldsetId");
      data.FieldId = dr.GetInt32("FieldId");
      data.FieldName = dr.GetString("FieldName");
      data.Sequence = dr.GetInt32("Sequence");
      data.CreatedAt = dr.GetDateTime("CreatedAt");
      data.CreatedBy = dr.GetString("CreatedBy");
      data.UpdatedAt = dr.GetDateTime("UpdatedAt");
      data.UpdatedBy = dr.GetString("UpdatedBy");
      return data;
    }

    /// <summary>
    /// Both insert and update delegate to the shared builder, so a column added there reaches both
    /// procedures.
    /// </summary>
    private void AddInsertParametersWithValues(SqlCommand cmd, FieldsetMemberDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddUpdateParametersWithValues(SqlCommand cmd, FieldsetMemberDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, FieldsetMemberDTO data)
    {
      // Sent as input-output so the insert procedure can hand back the new identity; a DTO sent
      // with id 0 comes back holding whatever id the procedure writes.
      cmd.Parameters.AddWithValue("@FieldsetMemberId", data.FieldsetMemberId);
      cmd.Parameters["@FieldsetMemberId"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@FieldsetId", data.FieldsetId);
      cmd.Parameters.AddWithValue("@FieldId", data.FieldId);
      cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
      cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
      // Timestamps are round-tripped the same way, so whatever values the procedure writes replace
      // the caller's.
      cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
      cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
      cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
      AddReturnParameter(cmd);
    }

    // Update data transfer object with any changes made
    // by the database server.
    private void UpdateDTOForManagedFields(SqlCommand cmd, FieldsetMemberDTO data)
    {
      // On success the procedure must set all three outputs, because casting DBNull to int or
      // DateTime throws InvalidCastException.
      data.FieldsetMemberId = (int)cmd.Parameters["@FieldsetMemberId"].Value;
      data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
      data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
    }

    private void AddReturnParameter(SqlCommand cmd)
    {
      cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
      cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
    }


    private ConnectionManager<SqlConnection> GetConnectionManager()
    {
      // Passing false makes CSLA treat the string as a full connection string, not a configuration
      // name; callers using the same string share one open connection until the last manager is
      // disposed.
      return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
    }
  }
}
