/*
 * Persists fieldsets, the named groups belonging to a data structure, by calling SQL Server stored
 * procedures and mapping results to FieldsetDTO. The list read wraps its work in a transaction
 * scope and completes it only after the procedure's return code proves success. Insert, Update and
 * Delete run synchronously without a scope of their own. Each public method uses the shared
 * helpers in a fixed order: connection manager, command, parameters including the return value,
 * execution, then the return-code switch, and for writes a copy of server-managed values back into
 * the DTO.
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
  public class FieldsetRepository : IFieldsetRepository
  {
    private enum Fieldset : byte
    {
      All,
      LightweightList,
    }

    private readonly ConnectionAddressManager _addressManager;
    public FieldsetRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }


    /// <summary>
    /// Collects every fieldset row for the data structure in the order the procedure returns them;
    /// with no rows the result is an empty list.
    /// </summary>
    public async Task<IList<FieldsetDTO>> FetchListAsync(int dataStructureId)
    {
      IList<FieldsetDTO> list = new List<FieldsetDTO>();
      using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (var connectionManager = GetConnectionManager())
        {
          using (var cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spFieldsetList_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@DataStructureId", dataStructureId);
            // Must be added before the reader opens, or there is no parameter to receive the
            // procedure's return code.
            AddReturnParameter(cmd);
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              while (dr.Read())
              {
                list.Add(LoadDTO(dr, Fieldset.All));
              }
            }
            // Read only after the reader has been disposed, since SqlClient populates return
            // values once the result set is closed.
            var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
            // 0 means success; 1 and 2 map to database and row-count failures, and anything
            // unrecognised throws UnknownReturnValueException.
            switch (returnValue)
            {
              case 1: throw new UnknownDatabaseException();
              case 2: throw new IncorrectRowCountException();
              case 0: break;
              default: throw new UnknownReturnValueException();
            }
          }
        }
        // Skipped whenever a return code throws, leaving the scope uncompleted when it is
        // disposed.
        ts.Complete();
      }      
      return list;
    }

    /// <summary>
    /// Returns the very DTO it was given, now carrying the id and timestamps the procedure
    /// produced.
    /// </summary>
    public FieldsetDTO Insert(FieldsetDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldset_Insert";
          cmd.CommandType = CommandType.StoredProcedure;
          AddInsertParametersWithValues(cmd, data);
          cmd.ExecuteNonQuery();
          var returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
          switch (returnValue)
          {
            case 1: throw new UnknownDatabaseException();
            case 2: throw new IncorrectRowCountException();
            case 0:
              // Only a zero code reaches here, so a failed insert never overwrites the DTO's
              // fields.
              UpdateDTOForManagedFields(cmd, data);
              break;
            default: throw new UnknownReturnValueException();
          }
        }
      }
      return data;
    }

    /// <summary>
    /// Shares Insert's parameter set; a code of 3 from the update procedure is raised as
    /// ConcurrencyException.
    /// </summary>
    public FieldsetDTO Update(FieldsetDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldset_Update";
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
    /// The delete procedure has no concurrency case here, so a 3 ends in
    /// UnknownReturnValueException.
    /// </summary>
    public void Delete(int fieldsetId)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldset_Delete";
          cmd.CommandType = CommandType.StoredProcedure;
          cmd.Parameters.AddWithValue("@FieldsetId", fieldsetId);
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
    /// SafeDataReader yields default values for database nulls, so a null name loads as an empty
    /// string.
    /// </summary>
    private FieldsetDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new FieldsetDTO();
      data.FieldsetId = dr.GetInt32("FieldsetId");
      data.DataStructureId = dr.GetInt32("DataStructureId");
      data.FieldsetName = dr.GetString("FieldsetName");
      // FieldsetBehaviours is read as a 64-bit integer, so the column and the DTO property must
      // both hold long values.
      data.FieldsetBehaviours = dr.GetInt64("FieldsetBehaviours");
      data.Sequence = dr.GetInt32("Sequence");
      data.CreatedAt = dr.GetDateTime("CreatedAt");
      data.CreatedBy = dr.GetString("CreatedBy");
      data.UpdatedAt = dr.GetDateTime("UpdatedAt");
      data.UpdatedBy = dr.GetString("UpdatedBy");
      return data;
    }

    private void AddInsertParametersWithValues(SqlCommand cmd, FieldsetDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddUpdateParametersWithValues(SqlCommand cmd, FieldsetDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, FieldsetDTO data)
    {
      // Input-output so the procedure can replace the caller's id, for example 0 on insert, with
      // the stored row's id.
      cmd.Parameters.AddWithValue("@FieldsetId", data.FieldsetId);
      cmd.Parameters["@FieldsetId"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@DataStructureId", data.DataStructureId);
      cmd.Parameters.AddWithValue("@FieldsetName", data.FieldsetName);
      cmd.Parameters.AddWithValue("@FieldsetBehaviours", data.FieldsetBehaviours);
      cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
      cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
      // CreatedAt and UpdatedAt are round-tripped so the DTO ends up holding whatever timestamps
      // the procedure writes.
      cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
      cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
      cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
      // Appended after every input so the callers' return-code switch has a parameter to read.
      AddReturnParameter(cmd);
    }

    // Update data transfer object with any changes made
    // by the database server.
    private void UpdateDTOForManagedFields(SqlCommand cmd, FieldsetDTO data)
    {
      // The casts assume the procedure assigned all three outputs; a DBNull left in any of them
      // throws InvalidCastException.
      data.FieldsetId = (int)cmd.Parameters["@FieldsetId"].Value;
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
      // The false flag tells CSLA the argument is a connection string; managers with the same
      // string share one connection and close it when the last is disposed.
      return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
    }
  }
}
