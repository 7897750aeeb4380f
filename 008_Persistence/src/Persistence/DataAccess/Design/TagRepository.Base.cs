/*
 * Maps TagDTO records to SQL Server stored procedures for listing all tags, fetching, inserting,
 * updating and deleting one. Every public method gets a connection from CSLA's ConnectionManager,
 * runs a stored-procedure command with an @ReturnValue parameter, and maps a nonzero return code
 * to an exception. The fetch methods wrap their work in a transaction scope that is completed only
 * on success and build DTOs through LoadDTO. Insert and update send the same parameters and then
 * copy the returned id and timestamps back into the DTO.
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
  public class TagRepository : ITagRepository
  {
    /// <summary>
    /// Holds the source of the connection string used by every command built here.
    /// </summary>
    private readonly ConnectionAddressManager _addressManager;

    public TagRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }

    /// <summary>
    /// Takes no filter, unlike the other list fetch, so it returns whatever spTagList_Fetch yields;
    /// zero rows give an empty list.
    /// </summary>
    public async Task<IList<TagDTO>> FetchListAsync()
    {
      IList<TagDTO> list = new List<TagDTO>();
      using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (var connectionManager = GetConnectionManager())
        {
          using (var cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spTagList_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;
            AddReturnParameter(cmd);
            // Output and return values are filled only after this reader is closed, which is why
            // the return code is checked after its using block.
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              while (dr.Read())
                list.Add(LoadDTO(dr, Fieldset.LightweightList));
            }
            // 0 is success; 1 and 2 map to specific exceptions, and any other value, for example
            // -1, becomes UnknownReturnValueException.
            var returnCode = (int)cmd.Parameters["@ReturnValue"].Value;
            if (returnCode == 1)
              throw new UnknownDatabaseException();
            else if (returnCode == 2)
              throw new IncorrectRowCountException();
            else if (returnCode != 0)
              throw new UnknownReturnValueException();
          }
        }
        // Skipped when an exception is thrown above, so the scope is disposed without completion.
        ts.Complete();
      }
      return list;
    }

    public async Task<TagDTO> FetchAsync(int tagId)
    {
      TagDTO data = null;
      using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (var connectionManager = GetConnectionManager())
        {
          using (var cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spTag_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;
            cmd.Parameters.AddWithValue("@TagId", tagId);
            AddReturnParameter(cmd);
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              // Only the first row is used; no row with code 0 makes the method return null.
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

    public async Task<TagDTO> InsertAsync(TagDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spTag_Insert";
          cmd.CommandType = CommandType.StoredProcedure;
          // Adds @TagId, the timestamps as InputOutput, and the return parameter in one call.
          AddInsertParametersWithValues(cmd, data);
          await cmd.ExecuteNonQueryAsync();
          var returnCode = (int)cmd.Parameters["@ReturnValue"].Value;
          if (returnCode == 1)
            throw new UnknownDatabaseException();
          else if (returnCode == 2)
            throw new IncorrectRowCountException();
          else if (returnCode != 0)
            throw new UnknownReturnValueException();
          // Runs only after code 0; it changes the passed DTO, which is also the return value.
          UpdateDTOForManagedFields(cmd, data);
        }
      }
      return data;
    }

    public async Task<TagDTO> UpdateAsync(TagDTO data)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spTag_Update";
          cmd.CommandType = CommandType.StoredProcedure;
          AddUpdateParametersWithValues(cmd, data);
          await cmd.ExecuteNonQueryAsync();
          var returnCode = (int)cmd.Parameters["@ReturnValue"].Value;
          // Update alone treats code 3 as a ConcurrencyException.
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

    public async Task DeleteAsync(int tagId)
    {
      using (var connectionManager = GetConnectionManager())
      {
        using (var cmd = connectionManager.Connection.CreateCommand())
        {
          cmd.CommandText = "spTag_Delete";
          cmd.CommandType = CommandType.StoredProcedure;
          // No DTO is returned; success is signalled only by return code 0.
          cmd.Parameters.AddWithValue("@TagId", tagId);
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
    /// TagTypeId is read as a 16-bit integer, so the column must match that type. LightweightList
    /// skips the four audit columns, leaving those DTO fields at defaults.
    /// </summary>
    private TagDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new TagDTO();
      data.TagId = dr.GetInt32("TagId");
      data.TagName = dr.GetString("TagName");
      data.TagTypeId = dr.GetInt16("TagTypeId");
      if (fieldset == Fieldset.All)
      {
        data.CreatedAt = dr.GetDateTime("CreatedAt");
        data.CreatedBy = dr.GetString("CreatedBy");
        data.UpdatedAt = dr.GetDateTime("UpdatedAt");
        data.UpdatedBy = dr.GetString("UpdatedBy");
      }
      return data;
    }

    private void AddInsertParametersWithValues(SqlCommand cmd, TagDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddUpdateParametersWithValues(SqlCommand cmd, TagDTO data)
    {
      AddSharedInsertUpdateParametersWithValues(cmd, data);
    }

    private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, TagDTO data)
    {
      cmd.Parameters.AddWithValue("@TagId", data.TagId);
      cmd.Parameters["@TagId"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@TagName", data.TagName);
      cmd.Parameters.AddWithValue("@TagTypeId", data.TagTypeId);
      cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
      cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
      cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
      cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
      cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
      AddReturnParameter(cmd);
    }

    /// <summary>
    /// Casts assume the procedure has set an int and two DateTime values; a database null would
    /// throw here.
    /// </summary>
    private void UpdateDTOForManagedFields(SqlCommand cmd, TagDTO data)
    {
      data.TagId = (int)cmd.Parameters["@TagId"].Value;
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
      // The false argument tells CSLA the string is a connection string, not the name of a
      // configuration entry.
      return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("DBName"), false);
    }

    /// <summary>
    /// All is used for single fetches and LightweightList for the full list.
    /// </summary>
    private enum Fieldset : byte
    {
      All,
      LightweightList
    }
  }
}
