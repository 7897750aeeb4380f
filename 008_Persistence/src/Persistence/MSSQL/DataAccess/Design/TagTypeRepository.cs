/*
 * Reads and writes tag types through SQL Server stored procedures and returns TagTypeDTO objects.
 * Both fetch methods run inside a scope from TransactionScopeFactory and read rows through CSLA's
 * SafeDataReader. They call Complete only after checking the return code, so an exception leaves
 * the scope uncompleted. Insert and update share one parameter set in which the id and both
 * timestamps are InputOutput. On success, UpdateDTOForManagedFields copies the procedure's values
 * for these back into the caller's DTO. Every call treats 0 as success and maps 1 and 2 to named
 * exceptions.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Collections.Generic;
using System.Transactions;
using Csla.Data;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    // https://docs.microsoft.com/en-us/previous-versions/dotnet/articles/cc511040(v=vs.100)
    public class TagTypeRepository : ITagTypeRepository
    {
        private readonly ConnectionAddressManager _addressManager;

        public TagTypeRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Returns an empty list, not null, when the procedure yields no rows. Each row is loaded
        /// with the lightweight field set, so the audit fields on listed DTOs keep their default
        /// values.
        /// </summary>
        public async Task<IList<TagTypeDTO>> FetchListAsync()
        {
            IList<TagTypeDTO> list = new List<TagTypeDTO>();

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spTagTypeList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        AddReturnParameter(cmd);

                        // The using block closes the reader before the return parameter is read.
                        // SQL Server sends the return value after the result set, so reading it
                        // earlier would not see it.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                            while (dr.Read())
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));

                        // A non-zero code throws even after rows were loaded, so the caller never
                        // receives a partial list.
                        var result = (int)cmd.Parameters["@ReturnValue"].Value;
                        switch (result)
                        {
                            case 0: break; // Success
                            case 1: throw new UnknownDatabaseException();
                            case 2: throw new IncorrectRowCountException();
                            default: throw new UnknownReturnValueException();
                        }
                    }
                }

                ts.Complete();
            }

            return list;
        }

        /// <summary>
        /// Returns null when no row matches tagTypeId and the code is 0. Only the first row is
        /// read, with all fields including the audit columns.
        /// </summary>
        public async Task<TagTypeDTO> FetchAsync(short tagTypeId)
        {
            TagTypeDTO data = null;

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spTagType_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@TagTypeId", tagTypeId);
                        AddReturnParameter(cmd);

                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                            if (dr.Read())
                                data = LoadDTO(dr, Fieldset.All);

                        var result = (int)cmd.Parameters["@ReturnValue"].Value;
                        switch (result)
                        {
                            case 0: break; // Success
                            case 1: throw new UnknownDatabaseException();
                            case 2: throw new IncorrectRowCountException();
                            default: throw new UnknownReturnValueException();
                        }
                    }
                }

                ts.Complete();
            }

            return data;
        }

        /// <summary>
        /// The DTO's TagTypeId and timestamps are sent as inputs but are replaced by the values the
        /// procedure writes back. The same instance is returned.
        /// </summary>
        public async Task<TagTypeDTO> InsertAsync(TagTypeDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spTagType_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddInsertParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    var result = (int) cmd.Parameters["@ReturnValue"].Value;
                    switch (result)
                    {
                        case 0: // Success
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }

            return data;
        }

        public async Task<TagTypeDTO> UpdateAsync(TagTypeDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spTagType_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    var result = (int) cmd.Parameters["@ReturnValue"].Value;

                    // Only update maps code 3, raising ConcurrencyException. In every failure case
                    // the DTO is left unrefreshed.
                    switch (result)
                    {
                        case 0: // Success
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        case 3: throw new ConcurrencyException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }

            return data;
        }

        /// <summary>
        /// Id, code and name are always read; the four audit columns are read only for
        /// Fieldset.All, so the list procedure need not return them. SafeDataReader supplies
        /// default values in place of database nulls.
        /// </summary>
        private TagTypeDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            var data = new TagTypeDTO();
            data.TagTypeId = dr.GetInt16("TagTypeId");
            data.TagTypeCode = dr.GetString("TagTypeCode");
            data.TagTypeName = dr.GetString("TagTypeName");
            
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
        /// Insert and update both delegate to the one shared parameter set, so a parameter added
        /// there reaches both procedures.
        /// </summary>
        private void AddInsertParametersWithValues(SqlCommand cmd, TagTypeDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, TagTypeDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }
        
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, TagTypeDTO data)
        {
            cmd.Parameters.AddWithValue("@TagTypeId", data.TagTypeId);
            // InputOutput lets the procedure return the id, which is later cast to Int16. The
            // parameter and property types must stay matched, or that cast fails.
            cmd.Parameters["@TagTypeId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@TagTypeCode", data.TagTypeCode);
            cmd.Parameters.AddWithValue("@TagTypeName", data.TagTypeName);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Runs only on return code 0. The casts assume the procedure left non-null values in all
        /// three parameters, because a DBNull cannot be unboxed to these types.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, TagTypeDTO data)
        {
            data.TagTypeId = (Int16)cmd.Parameters["@TagTypeId"].Value;
            data.CreatedAt = (System.DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (System.DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }
        
        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            // Looks up the connection string by the given key. The false argument marks the value
            // as a connection string, not the name of a configuration entry.
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("DBName"), false);
        }

        /// <summary>
        /// Selects which columns LoadDTO reads; the enum is stored as a byte.
        /// </summary>
        private enum Fieldset : byte { All, LightweightList }
    }
}
