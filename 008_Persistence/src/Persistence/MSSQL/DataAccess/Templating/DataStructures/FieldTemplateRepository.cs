/*
 * Reads and writes field templates through stored procedures on the CalneDor connection, and maps
 * reader rows to FieldTemplateDTO objects. Every call builds a stored-procedure command on a
 * connection from GetConnectionManager and adds a return-value parameter. After the command runs,
 * the procedure's return code becomes either success (0) or a specific exception. Insert and
 * update send the same parameter set, three of which are InputOutput, and copy the values the
 * procedure writes back into the DTO they return. Only the list fetch runs inside a
 * TransactionScope, which it completes after the return code has been checked.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Core.Templating.DataStructures.DataAccess;
using System;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating.DataStructures
{
  public class FieldTemplateRepository : IFieldTemplateRepository
  {
    /// <summary>
    /// Chooses which columns LoadDTO reads; All also reads the four audit columns.
    /// </summary>
    private enum Fieldset : byte
    {
      All,
      LightweightList
    }

    /// <summary>
    /// Supplies the connection string for every connection manager this repository opens.
    /// </summary>
    private readonly ConnectionAddressManager _addressManager;


    public FieldTemplateRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }

    public async Task<IList<FieldTemplateDTO>> FetchListAsync(int dataStructureTemplateId)
    {
        // Items are added in the order the procedure returns rows; a procedure that returns no
        // rows gives an empty list, not null.
        IList<FieldTemplateDTO> list = new List<FieldTemplateDTO>();

        // Complete is reached only when the return code is 0, so any exception thrown below
        // disposes the scope without completing it.
        using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
        {
          using (var connectionManager = GetConnectionManager())
          {
            using (var cmd = connectionManager.Connection.CreateCommand())
            {
              cmd.CommandText = "spFieldTemplateList_Fetch";
              cmd.CommandType = System.Data.CommandType.StoredProcedure;
              cmd.Parameters.AddWithValue("@DataStructureTemplateId", dataStructureTemplateId);
              AddReturnParameter(cmd);
              // Only the execution is awaited; each Read call runs synchronously.
              using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
              {
                  while (dr.Read())
                  {
                    list.Add(LoadDTO(dr, Fieldset.All));
                  }
              }

              // SQL Server fills in the return value only after the reader is closed, so this read
              // must stay after the reader's using block.
              int retVal = (int)cmd.Parameters["@ReturnValue"].Value;
              // Codes 1 and 2 map to specific exceptions, and any value other than 0 throws
              // UnknownReturnValueException; C# matches case 0 even though default is written
              // above it.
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

          ts.Complete();
        }

      return list;
    }


    public FieldTemplateDTO Insert(FieldTemplateDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldTemplate_Insert";
          cmd.CommandType = System.Data.CommandType.StoredProcedure;
          AddInsertParametersWithValues(cmd, data);
          // Runs synchronously; the return code and the output values are read from the parameters
          // afterwards.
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
              // The DTO passed in is updated in place and returned, so the argument and the result
              // are the same object.
              UpdateDTOForManagedFields(cmd, data);
              break;
          }
        }
      }
      return data;
    }

    public FieldTemplateDTO Update(FieldTemplateDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldTemplate_Update";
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
            // Only Update maps code 3, to ConcurrencyException; the other methods treat 3 as an
            // unknown value.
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


    public void Delete(int fieldTemplateId)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spFieldTemplate_Delete";
          cmd.CommandType = System.Data.CommandType.StoredProcedure;
          // Deleting sends only the identifier; the return code is handled as in the other
          // methods.
          cmd.Parameters.AddWithValue("@FieldTemplateId", fieldTemplateId);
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
    /// SafeDataReader reads a NULL column as its type's default, so a NULL DefaultValue becomes ""
    /// and a NULL Sequence becomes 0. With LightweightList the audit fields are not read and keep
    /// their DTO defaults, so the result set need not contain those columns.
    /// </summary>
    private FieldTemplateDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new FieldTemplateDTO();
      data.FieldTemplateId = dr.GetInt32("FieldTemplateId");
      data.DataStructureTemplateId = dr.GetInt32("DataStructureTemplateId");
      data.FieldNamingTemplate = dr.GetString("FieldNamingTemplate");
      // The column must come back as a 16-bit integer, because GetInt16 does not convert from
      // wider integer types.
      data.DataTypeId = dr.GetInt16("DataTypeId");
      data.IsUnlimitedLength = dr.GetBoolean("IsUnlimitedLength");
      data.DataLength = dr.GetInt32("DataLength");
      data.DefaultValue = dr.GetString("DefaultValue");
      data.SpecialBehaviours = dr.GetInt32("SpecialBehaviours");
      data.IsRequired = dr.GetBoolean("IsRequired");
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
    /// Sends exactly the same parameters as an update.
    /// </summary>
    private void AddInsertParametersWithValues(System.Data.SqlClient.SqlCommand cmd, FieldTemplateDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddUpdateParametersWithValues(System.Data.SqlClient.SqlCommand cmd, FieldTemplateDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    /// <summary>
    /// FieldTemplateId, CreatedAt and UpdatedAt are InputOutput so that the procedure can hand back
    /// the stored identifier and timestamps. AddWithValue infers each SQL type from the CLR value.
    /// SqlClient treats a parameter whose Value is null as not supplied rather than as SQL NULL, so
    /// the string fields must not be null.
    /// </summary>
    private void AddSharedInsertUpdateParametersWithValues(System.Data.SqlClient.SqlCommand cmd, FieldTemplateDTO data)
    {
      cmd.Parameters.AddWithValue("@FieldTemplateId", data.FieldTemplateId);
      cmd.Parameters["@FieldTemplateId"].Direction = System.Data.ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@DataStructureTemplateId", data.DataStructureTemplateId);
      cmd.Parameters.AddWithValue("@FieldNamingTemplate", data.FieldNamingTemplate);
      cmd.Parameters.AddWithValue("@DataTypeId", data.DataTypeId);
      cmd.Parameters.AddWithValue("@IsUnlimitedLength", data.IsUnlimitedLength);
      cmd.Parameters.AddWithValue("@DataLength", data.DataLength);
      cmd.Parameters.AddWithValue("@DefaultValue", data.DefaultValue);
      cmd.Parameters.AddWithValue("@SpecialBehaviours", data.SpecialBehaviours);
      cmd.Parameters.AddWithValue("@IsRequired", data.IsRequired);
      cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
      cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
      cmd.Parameters["@CreatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
      cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
      cmd.Parameters["@UpdatedAt"].Direction = System.Data.ParameterDirection.InputOutput;
      // CreatedBy and UpdatedBy are input only, so whatever the procedure stores for them is not
      // copied back into the DTO.
      cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

      AddReturnParameter(cmd);
    }

    /// <summary>
    /// Call this only after a 0 return code: the casts expect the procedure to have set all three
    /// output values.
    /// </summary>
    private void UpdateDTOForManagedFields(System.Data.SqlClient.SqlCommand cmd, FieldTemplateDTO data)
    {
      data.FieldTemplateId = (int)cmd.Parameters["@FieldTemplateId"].Value;
      data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
      data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
    }

    private void AddReturnParameter(System.Data.SqlClient.SqlCommand cmd)
    {
      cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
      cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
    }

    /// <summary>
    /// Passing false makes CSLA take the first argument as the connection string itself rather than
    /// as a name to look up in configuration. Each caller disposes the manager with a using block.
    /// </summary>
    private ConnectionManager<System.Data.SqlClient.SqlConnection> GetConnectionManager()
    {
      var connectionManager = ConnectionManager<System.Data.SqlClient.SqlConnection>.GetManager(
        _addressManager.GetDBConnectionString("CalneDor"), false);
      return connectionManager;
    }
  }
}
