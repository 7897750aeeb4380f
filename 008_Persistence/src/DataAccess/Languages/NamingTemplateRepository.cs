/*
 * Reads and writes naming-template rows through SQL Server stored procedures, mapping them to and
 * from NamingTemplateDTO. FetchListAsync loads every template for one language configuration,
 * asynchronously and inside a scope from TransactionScopeFactory that is completed only on
 * success. Insert, Update and Delete run synchronously with no such scope. Each command gets an
 * integer return-value parameter whose code is mapped the same way: 0 succeeds, 1 and 2 raise
 * specific exceptions, 3 raises ConcurrencyException for updates only, and anything else raises
 * UnknownReturnValueException. Insert and update write the key and both timestamps back into the
 * DTO they were given.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Core.Languages.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Languages
{
    /// <summary>
    /// Defines a NamingTemplate
    /// </summary>
    public class NamingTemplateRepository : INamingTemplateRepository
    {
        #region Data Access

        /// <summary>
        /// Loads a NamingTemplateDTO collection item from the database.
        /// </summary>
        public async Task<IList<NamingTemplateDTO>> FetchListAsync(int languageConfigurationId)
        {
            var list = new List<NamingTemplateDTO>();
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spNamingTemplateList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        // Filters the list to one language configuration; a configuration with no
                        // templates yields an empty list rather than an error, as long as the code
                        // is 0.
                        cmd.Parameters.AddWithValue("@LanguageConfigurationId", languageConfigurationId);
                        AddReturnParameter(cmd);
                        // All rows are mapped with the full column set, and SafeDataReader turns
                        // database nulls into default values.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                            while (dr.Read())
                                list.Add(LoadDTO(dr, Fieldset.All));
                        // Read after the reader is disposed, since ADO.NET fills the return
                        // parameter only once the reader has been closed.
                        switch ((int)cmd.Parameters["@ReturnValue"].Value)
                        {
                            case 0:
                                break;
                            case 1:
                                throw new UnknownDatabaseException();
                            case 2:
                                throw new IncorrectRowCountException();
                            default:
                                throw new UnknownReturnValueException();
                        }
                    }
                }
                // Not reached when the switch throws, so a failed read leaves the scope
                // uncompleted.
                ts.Complete();
            }
            return list;
        }

        /// <summary>
        /// Inserts a(n).
        /// </summary>
        public NamingTemplateDTO Insert(NamingTemplateDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spNamingTemplate_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // Adds the data parameters and the return-value parameter together; all of
                    // them must be in place before ExecuteNonQuery.
                    AddInsertParametersWithValues(cmd, data);
                    // Blocks the calling thread, unlike the Async method in this repository.
                    cmd.ExecuteNonQuery();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            // The id and timestamps are copied back only on success.
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            throw new UnknownReturnValueException();
                    }
                }
            }
            // The same instance that was passed in is returned, carrying the values the procedure
            // wrote back.
            return data;
        }

        /// <summary>
        /// Updates a(n).
        /// </summary>
        public NamingTemplateDTO Update(NamingTemplateDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spNamingTemplate_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The update sends the same parameter set as the insert, including the id and
                    // both timestamps as InputOutput values.
                    AddUpdateParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        case 3:
                            // Only the update recognises code 3; for insert or delete a 3 falls to
                            // UnknownReturnValueException.
                            throw new ConcurrencyException();
                        default:
                            throw new UnknownReturnValueException();
                    }
                }
            }
            return data;
        }

        /// <summary>
        /// Deletes a(n).
        /// </summary>
        public void Delete(int namingTemplateId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spNamingTemplate_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    // The id is an int here, matching the int NamingTemplateId that LoadDTO reads.
                    cmd.Parameters.AddWithValue("@NamingTemplateId", namingTemplateId);
                    AddReturnParameter(cmd);
                    cmd.ExecuteNonQuery();
                    switch ((int)cmd.Parameters["@ReturnValue"].Value)
                    {
                        case 0:
                            return;
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            throw new UnknownReturnValueException();
                    }
                }
            }
        }

        #endregion

        #region Support Code

        /// <summary>
        /// Loads a NamingTemplateDTO
        /// </summary>
        private NamingTemplateDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            var data = new NamingTemplateDTO();
            // Eight columns are copied by name; NamingTemplateId and LanguageConfigurationId must
            // be int columns for GetInt32.
            data.NamingTemplateId = dr.GetInt32("NamingTemplateId");
            data.LanguageConfigurationId = dr.GetInt32("LanguageConfigurationId");
            data.NamingTemplateCode = dr.GetString("NamingTemplateCode");
            data.NamingTemplateText = dr.GetString("NamingTemplateText");
            data.CreatedAt = dr.GetDateTime("CreatedAt");
            data.CreatedBy = dr.GetString("CreatedBy");
            data.UpdatedAt = dr.GetDateTime("UpdatedAt");
            data.UpdatedBy = dr.GetString("UpdatedBy");
            return data;
        }

        /// <summary>
        /// Adds the insert data parameters
        /// </summary>
        private void AddInsertParametersWithValues(SqlCommand cmd, NamingTemplateDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Adds the update data parameters
        /// </summary>
        private void AddUpdateParametersWithValues(SqlCommand cmd, NamingTemplateDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Adds the shared INSERT/UPDATE parameters
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, NamingTemplateDTO data)
        {
            // InputOutput lets the procedure hand back the key and timestamps, which
            // UpdateDTOForManagedFields reads after execution.
            cmd.Parameters.AddWithValue("@NamingTemplateId", data.NamingTemplateId);
            cmd.Parameters["@NamingTemplateId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@LanguageConfigurationId", data.LanguageConfigurationId);
            cmd.Parameters.AddWithValue("@NamingTemplateCode", data.NamingTemplateCode);
            cmd.Parameters.AddWithValue("@NamingTemplateText", data.NamingTemplateText);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);
            // Added last, because every switch above depends on finding "@ReturnValue" in the
            // collection.
            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Updates the data in the <see cref="NamingTemplateDTO"/> after it's been written to the database.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, NamingTemplateDTO data)
        {
            // Runs only after a 0 return code; the cast expects an int id and datetime timestamps
            // in the parameters.
            data.NamingTemplateId = (int)cmd.Parameters["@NamingTemplateId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        /// <summary>
        /// Adds the standard Return Value parameter to the command and sets its Direction.
        /// </summary>
        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", System.Data.SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = System.Data.ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Get the ConnectionManager
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            // The false argument makes CSLA treat the argument as a connection string, which comes
            // from the address manager under the key "CalneDor"; callers dispose the manager to
            // release it.
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }

        /// <summary>
        /// Defines the columns returned from the database
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// Handles connection strings
        /// </summary>
        public NamingTemplateRepository(ConnectionAddressManager addressManager)
        {
            // Queried each time a connection manager is needed.
            _addressManager = addressManager;
        }
        private readonly ConnectionAddressManager _addressManager;

        #endregion
    }
}
