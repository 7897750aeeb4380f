/*
 * Reads and writes fieldset template rows in SQL Server through stored procedures, mapping each
 * row to and from FieldsetTemplateDTO. Each public method obtains a Csla connection manager, runs
 * one procedure and maps its integer return value to success (0) or a typed exception. Insert and
 * Update share one parameter builder that sends the id and both timestamps as InputOutput, and on
 * success the server's values are copied back onto the DTO that is then returned. The list fetch
 * runs asynchronously inside a read-committed transaction scope, while the three writes are
 * synchronous and open no scope themselves.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Core.Templating.DataStructures.DataAccess;
using System;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating.DataStructures
{
  public class FieldsetTemplateRepository : IFieldsetTemplateRepository
  {
    /// <summary>
    /// All makes LoadDTO also read the created and updated columns; LightweightList reads only the
    /// five core columns and leaves the audit fields at their defaults.
    /// </summary>
    private enum Fieldset : byte
    {
      All,
      LightweightList
    }

    /// <summary>
    /// Source of the connection string used by GetConnectionManager for every database call.
    /// </summary>
    private readonly ConnectionAddressManager _addressManager;


    public FieldsetTemplateRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }

    /// <summary>
    /// Builds the list of fieldset templates belonging to one data structure template; the list is
    /// returned only when the procedure's return value is 0, and is empty when no rows come back.
    /// </summary>
    public async Task<IList<FieldsetTemplateDTO>> FetchListAsync(int dataStructureTemplateId)
    {
        IList<FieldsetTemplateDTO> list = new List<FieldsetTemplateDTO>();

        using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
        {
          using (var connectionManager = GetConnectionManager())
          {
            using (var cmd = connectionManager.Connection.CreateCommand())
            {
              cmd.CommandText = "spFieldsetTemplateList_Fetch";
              cmd.CommandType = System.Data.CommandType.StoredProcedure;
              cmd.Parameters.AddWithValue("DataStructureTemplateId", dataStructureTemplateId);
              AddReturnParameter(cmd);
              // Rows are read one by one through SafeDataReader, which turns database nulls into
              // default values rather than throwing.
              using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
              {
                  while (dr.Read())
                  {
                    list.Add(LoadDTO(dr, Fieldset.All));
                  }
              }

              // The return value is only available once the reader has been disposed, which is why
              // this read comes after the using block that closes it.
              int retVal = (int)cmd.Parameters["@ReturnValue"].Value;
              // Codes map as 0 success, 1 UnknownDatabaseException, 2 IncorrectRowCountException,
              // and any other value UnknownReturnValueException; the default's position above case
              // 0 does not change which case matches.
              switch (retVal)
              {
                case 1:
                  throw new UnknownDatabaseException();
                case 2:
                  throw new IncorrectRowCountException();
                default:
                  throw new UnknownReturnValueException();
                case 0:
                  break;
              }
            }
          }

          // Skipped whenever an exception is thrown above, so the scope is then disposed without
          // being completed.
          ts.Complete();
        }

      return list;
    }


    /// <summary>
    /// On a 0 return value the DTO passed in is updated in place with the id and timestamps from
    /// the procedure and returned to the caller.
    /// </summary>
    public FieldsetTemplateDTO Insert(FieldsetTemplateDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldsetTemplate_Insert";
          cmd.CommandType = System.Data.CommandType.StoredProcedure;
          AddInsertParametersWithValues(cmd, data);
          cmd.ExecuteNonQuery();

          int retVal = (int)cmd.Parameters["@ReturnValue"].Value;
          switch (retVal)
          {
            case 1:
              throw new UnknownDatabaseException();
            case 2:
              throw new IncorrectRowCountException();
            default:
              throw new UnknownReturnValueException();
            case 0:
              UpdateDTOForManagedFields(cmd, data);
              break;
          }
        }
      }
      return data;
    }

    /// <summary>
    /// Unlike Insert and Delete, return value 3 is recognised here and raised as
    /// ConcurrencyException.
    /// </summary>
    public FieldsetTemplateDTO Update(FieldsetTemplateDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldsetTemplate_Update";
          cmd.CommandType = System.Data.CommandType.StoredProcedure;
          AddUpdateParametersWithValues(cmd, data);
          cmd.ExecuteNonQuery();

          int retVal = (int)cmd.Parameters["@ReturnValue"].Value;
          switch (retVal)
          {
            case 1:
              throw new UnknownDatabaseException();
            case 2:
              throw new IncorrectRowCountException();
            case 3:
              throw new ConcurrencyException();
            default:
              throw new UnknownReturnValueException();
            case 0:
              UpdateDTOForManagedFields(cmd, data);
              break;
          }
        }
      }

      return data;
    }


    public void Delete(int fieldsetTemplateId)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldsetTemplate_Delete";
          cmd.CommandType = System.Data.CommandType.StoredProcedure;
          cmd.Parameters.AddWithValue("@FieldsetTemplateId", fieldsetTemplateId);
          // Delete builds its own parameters rather than using the shared builder, so the return
          // parameter has to be added here before the procedure runs.
          AddReturnParameter(cmd);
          cmd.ExecuteNonQuery();

          int retVal = (int)cmd.Parameters["@ReturnValue"].Value;
          switch (retVal)
          {
            case 1:
              throw new UnknownDatabaseException();
            case 2:
              throw new IncorrectRowCountException();
            default:
              throw new UnknownReturnValueException();
            case 0:
              break;
          }
        }
      }
    }

    /// <summary>
    /// FieldsetBehaviours is read as a 64-bit integer; the column must match that width or GetInt64
    /// will fail.
    /// </summary>
    private FieldsetTemplateDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new FieldsetTemplateDTO();
      data.FieldsetTemplateId = dr.GetInt32("FieldsetTemplateId");
      data.DataStructureTemplateId = dr.GetInt32("DataStructureTemplateId");
      data.FieldsetNamingTemplate = dr.GetString("FieldsetNamingTemplate");
      data.FieldsetBehaviours = dr.GetInt64("FieldsetBehaviours");
      data.Sequence = dr.GetInt32("Sequence");
      if (fieldset == Fieldset.All)
      {
        data.CreatedAt = dr.GetDateTime("CreatedAt");
        data.CreatedBy = dr.GetString("CreatedBy");
        data.UpdatedAt = dr.GetDateTime("UpdatedAt");
        data.UpdatedBy = dr.GetString("UpdatedBy");
      }
      return data;
    }

    /// <summary>
    /// Currently identical to AddUpdateParametersWithValues, as both forward to the shared builder.
    /// </summary>
    private void AddInsertParametersWithValues(System.Data.SqlClient.SqlCommand cmd, FieldsetTemplateDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddUpdateParametersWithValues(System.Data.SqlClient.SqlCommand cmd, FieldsetTemplateDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    /// <summary>
    /// Direction is set after each AddWithValue, looked up by name; the three InputOutput
    /// parameters are the only ones UpdateDTOForManagedFields later reads back.
    /// </summary>
    private void AddSharedInsertUpdateParametersWithValues(System.Data.SqlClient.SqlCommand cmd, FieldsetTemplateDTO data)
    {
      cmd.Parameters.AddWithValue("@FieldsetTemplateId", data.FieldsetTemplateId);
      cmd.Parameters["@FieldsetTemplateId"].Direction = System.Data.ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@DataStructureTemplateId", data.DataStructureTemplateId);
      cmd.Parameters.AddWithValue("@FieldsetNamingTemplate", data.FieldsetNamingTemplate);
      cmd.Parameters.AddWithValue("@FieldsetBehaviours", data.FieldsetBehaviours);
      cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
      cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
      cmd.Parameters["@CreatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
      cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
      cmd.Parameters["@UpdatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

      // Appended last so that every Insert and Update command carries the return parameter their
      // callers read.
      AddReturnParameter(cmd);
    }

    /// <summary>
    /// Copies the procedure's id, CreatedAt and UpdatedAt onto the DTO; it relies on all three
    /// parameters holding non-null values, since the casts to int and DateTime are unconditional.
    /// </summary>
    private void UpdateDTOForManagedFields(System.Data.SqlClient.SqlCommand cmd, FieldsetTemplateDTO data)
    {
      data.FieldsetTemplateId = (int)cmd.Parameters["@FieldsetTemplateId"].Value;
      data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
      data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
    }

    /// <summary>
    /// Declares an int parameter with ReturnValue direction, which SqlClient fills with the
    /// procedure's RETURN value after execution.
    /// </summary>
    private void AddReturnParameter(System.Data.SqlClient.SqlCommand cmd)
    {
      cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
      cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
    }

    /// <summary>
    /// Passing false makes Csla treat the argument as a connection string instead of a
    /// configuration entry name.
    /// </summary>
    private ConnectionManager<System.Data.SqlClient.SqlConnection> GetConnectionManager()
    {
      var connectionManager = ConnectionManager<System.Data.SqlClient.SqlConnection>.GetManager(
        _addressManager.GetDBConnectionString("CalneDor"), false);
      return connectionManager;
    }
  }
}
