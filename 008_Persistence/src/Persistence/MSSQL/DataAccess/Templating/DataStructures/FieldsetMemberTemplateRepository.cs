/*
 * Reads and writes fieldset member template rows in SQL Server through stored procedures, mapping
 * each row to and from FieldsetMemberTemplateDTO. Every public operation gets a Csla connection
 * manager from GetConnectionManager, runs one procedure and turns its integer return value into
 * success (0) or a typed exception. Insert and Update fill parameters through the shared builder,
 * which marks the id and both timestamps as InputOutput, and on success UpdateDTOForManagedFields
 * copies the server's values back onto the same DTO that is returned. Only the list fetch is
 * asynchronous and opens a transaction scope; the writes create no scope of their own.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Core.Templating.DataStructures.DataAccess;
using System;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating.DataStructures
{
  public class FieldsetMemberTemplateRepository : IFieldsetMemberTemplateRepository
  {
    /// <summary>
    /// Chooses how many columns LoadDTO reads: All also fills the four audit fields, while
    /// LightweightList leaves them at the DTO's defaults.
    /// </summary>
    private enum Fieldset : byte
    {
      All,
      LightweightList
    }

    /// <summary>
    /// Supplies the connection string for every call made through GetConnectionManager.
    /// </summary>
    private readonly ConnectionAddressManager _addressManager;


    public FieldsetMemberTemplateRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }

    /// <summary>
    /// Returns every member row the procedure yields for the given fieldset template, in reader
    /// order; an empty result gives an empty list, as long as the return value is 0.
    /// </summary>
    public async Task<IList<FieldsetMemberTemplateDTO>> FetchListAsync(int fieldsetTemplateId)
    {
        IList<FieldsetMemberTemplateDTO> list = new List<FieldsetMemberTemplateDTO>();

        using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
        {
          using (var connectionManager = GetConnectionManager())
          {
            using (var cmd = connectionManager.Connection.CreateCommand())
            {
              cmd.CommandText = "spFieldsetMemberTemplateList_Fetch";
              cmd.CommandType = System.Data.CommandType.StoredProcedure;
              cmd.Parameters.AddWithValue("FieldsetTemplateId", fieldsetTemplateId);
              AddReturnParameter(cmd);
              // SafeDataReader wraps the SqlDataReader so that database nulls are read as default
              // values instead of throwing.
              using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
              {
                  while (dr.Read())
                  {
                    list.Add(LoadDTO(dr, Fieldset.All));
                  }
              }

              // SQL Server only fills return and output parameters once the reader is closed, so
              // this read must stay after the reader's using block.
              int retVal = (int)cmd.Parameters["@ReturnValue"].Value;
              // C# switch cases match by value whatever their order, so the default placed above
              // case 0 does not catch 0: for example 0 breaks, 2 throws IncorrectRowCountException
              // and 5 throws UnknownReturnValueException.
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

          // Reached only when the return value was 0; any exception above leaves the scope without
          // Complete being called.
          ts.Complete();
        }

      return list;
    }

    /// <summary>
    /// Mutates and returns the same DTO instance the caller passed in, with its id and timestamps
    /// replaced by the values the procedure leaves in the InputOutput parameters.
    /// </summary>
    public FieldsetMemberTemplateDTO Insert(FieldsetMemberTemplateDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldsetMemberTemplate_Insert";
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
    /// Same flow as Insert, but return value 3 is mapped to ConcurrencyException; in Insert and
    /// Delete a 3 falls to the default and throws UnknownReturnValueException.
    /// </summary>
    public FieldsetMemberTemplateDTO Update(FieldsetMemberTemplateDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldsetMemberTemplate_Update";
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

    public void Delete(int fieldsetMemberTemplateId)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldsetMemberTemplate_Delete";
          cmd.CommandType = System.Data.CommandType.StoredProcedure;
          cmd.Parameters.AddWithValue("@FieldsetMemberTemplateId", fieldsetMemberTemplateId);
          // Must be added before execution, because the indexer lookup of @ReturnValue below
          // throws when the collection has no parameter of that name.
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
    /// Reads the columns by name, so the order of columns in the procedure's result set does not
    /// matter.
    /// </summary>
    private FieldsetMemberTemplateDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new FieldsetMemberTemplateDTO();
      data.FieldsetMemberTemplateId = dr.GetInt32("FieldsetMemberTemplateId");
      data.FieldsetTemplateId = dr.GetInt32("FieldsetTemplateId");
      data.FieldTemplateId = dr.GetInt32("FieldTemplateId");
      // The DTO's FieldTemplateName is filled from the FieldNamingTemplate column; renaming either
      // side means changing this mapping.
      data.FieldTemplateName = dr.GetString("FieldNamingTemplate");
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
    /// Insert and Update currently send the same parameter set, so any change in the shared builder
    /// affects both procedures.
    /// </summary>
    private void AddInsertParametersWithValues(System.Data.SqlClient.SqlCommand cmd, FieldsetMemberTemplateDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddUpdateParametersWithValues(System.Data.SqlClient.SqlCommand cmd, FieldsetMemberTemplateDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    /// <summary>
    /// The id and both timestamps go in as InputOutput so that the procedure's values can be read
    /// back afterwards; the created and updated by values are input only and are never copied back.
    /// </summary>
    private void AddSharedInsertUpdateParametersWithValues(System.Data.SqlClient.SqlCommand cmd, FieldsetMemberTemplateDTO data)
    {
      cmd.Parameters.AddWithValue("@FieldsetMemberTemplateId", data.FieldsetMemberTemplateId);
      cmd.Parameters["@FieldsetMemberTemplateId"].Direction = System.Data.ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@FieldsetTemplateId", data.FieldsetTemplateId);
      cmd.Parameters.AddWithValue("@FieldTemplateId", data.FieldTemplateId);
      cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
      cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
      cmd.Parameters["@CreatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
      cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
      cmd.Parameters["@UpdatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

      AddReturnParameter(cmd);
    }

    /// <summary>
    /// Must run only after ExecuteNonQuery and a 0 return value; the casts assume the procedure
    /// left a non-null int and two non-null DateTime values in these parameters.
    /// </summary>
    private void UpdateDTOForManagedFields(System.Data.SqlClient.SqlCommand cmd, FieldsetMemberTemplateDTO data)
    {
      data.FieldsetMemberTemplateId = (int)cmd.Parameters["@FieldsetMemberTemplateId"].Value;
      data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
      data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
    }

    private void AddReturnParameter(System.Data.SqlClient.SqlCommand cmd)
    {
      cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
      cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
    }

    /// <summary>
    /// The false argument tells Csla the string is a full connection string rather than a
    /// configuration name; disposing the returned manager in each using block releases the
    /// connection.
    /// </summary>
    private ConnectionManager<System.Data.SqlClient.SqlConnection> GetConnectionManager()
    {
      var connectionManager = ConnectionManager<System.Data.SqlClient.SqlConnection>.GetManager(
        _addressManager.GetDBConnectionString("CalneDor"), false);
      return connectionManager;
    }
  }
}
