/*
 * Reads and writes data structure rows through stored procedures, mapping each row to a
 * DataStructureDTO. Each public method runs one stored-procedure command with an integer
 * return-value parameter and turns the procedure's return code into success (0) or a typed
 * exception. Fetches run in a transaction scope completed only after a zero code. Inserts and
 * updates send the DTO's fields as parameters and, on success, copy the identifier and timestamps
 * the procedure returns into that same DTO.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Persistence.MSSQL.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    /// <summary>
    /// Keeps no per-call state; each method opens its own connection reference and command.
    /// </summary>
    public class DataStructureRepository : IDataStructureRepository
    {
        /// <summary>
        /// Supplies the connection string looked up for each call.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public DataStructureRepository(
            ConnectionAddressManager addressManager
            )
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Lists the data structures of one design version using only the lightweight columns; no
        /// rows gives an empty list.
        /// </summary>
        public async Task<IList<DataStructureDTO>> FetchListAsync(int designVersionId)
        {
            var list = new List<DataStructureDTO>();

            // Complete is reached only after a zero code, so any exception thrown first leaves the
            // scope uncompleted when it is disposed.
            using var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction();
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spDataStructureList_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);

            AddReturnParameter(cmd);

            // This using closes the reader before @ReturnValue is read, since SqlClient fills
            // return values only after the result set is closed.
            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                while (dr.Read())
                    list.Add(LoadDTO(dr, Fieldset.LightweightList));

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            // 0 success, 1 unknown database error, 2 wrong row count, any other value unexpected;
            // the order of the cases is irrelevant.
            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                default: throw new UnknownReturnValueException();
                case 0: break;
            }

            ts.Complete();

            return list;
        }


        /// <summary>
        /// Returns the full record, or null when no row comes back; only the first row is read, and
        /// a non-zero code throws even if a row was read.
        /// </summary>
        public async Task<DataStructureDTO?> FetchAsync(int dataStructureId)
        {
            DataStructureDTO? data = null;

            using var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction();
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spDataStructure_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@DataStructureId", dataStructureId);
            AddReturnParameter(cmd);

            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                if (dr.Read())
                    data = LoadDTO(dr, Fieldset.All);

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                default: throw new UnknownReturnValueException();
                case 0: break;
            }

            ts.Complete();

            return data;
        }

        /// <summary>
        /// Mutates and returns the passed DTO; no transaction scope is created here.
        /// </summary>
        public async Task<DataStructureDTO> InsertAsync(DataStructureDTO data)
        {
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spDataStructure_Insert";
            cmd.CommandType = CommandType.StoredProcedure;

            AddInsertParametersWithValues(cmd, data);

            await cmd.ExecuteNonQueryAsync();

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                default: throw new UnknownReturnValueException();
                case 0: UpdateDTOForManagedFields(cmd, data); break;
            }

            return data;
        }

        /// <summary>
        /// Adds return code 3, mapped to ConcurrencyException, to the codes the other methods
        /// handle.
        /// </summary>
        public async Task<DataStructureDTO> UpdateAsync(DataStructureDTO data)
        {
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spDataStructure_Update";
            cmd.CommandType = CommandType.StoredProcedure;

            AddUpdateParametersWithValues(cmd, data);

            await cmd.ExecuteNonQueryAsync();

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                case 3: throw new ConcurrencyException();
                default: throw new UnknownReturnValueException();
                case 0: UpdateDTOForManagedFields(cmd, data); break;
            }

            return data;
        }

        /// <summary>
        /// Success is judged only by the return code; nothing is returned.
        /// </summary>
        public async Task DeleteAsync(int dataStructureId)
        {
            using var connectionManager = GetConnectionManager();
            using var cmd = connectionManager.Connection.CreateCommand();

            cmd.CommandText = "spDataStructure_Delete";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@DataStructureId", dataStructureId);
            AddReturnParameter(cmd);

            await cmd.ExecuteNonQueryAsync();

            int ret = (int)cmd.Parameters["@ReturnValue"].Value;

            switch (ret)
            {
                case 1: throw new UnknownDatabaseException();
                case 2: throw new IncorrectRowCountException();
                default: throw new UnknownReturnValueException();
                case 0: break;
            }
        }

        /// <summary>
        /// LightweightList makes LoadDTO skip the settings and audit columns.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// SafeDataReader yields defaults for nulls, for example false for a null ContainsPII and 0
        /// for a null id.
        /// </summary>
        private DataStructureDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            var data = new DataStructureDTO();

            data.DataStructureId = dr.GetInt32("DataStructureId");
            data.DesignVersionId = dr.GetInt32("DesignVersionId");
            data.DataStructureName = dr.GetString("DataStructureName");
            data.ContainsPII = dr.GetBoolean("ContainsPII");

            if (fieldset == Fieldset.All)
            {
                data.IncludeAuditFields = dr.GetBoolean("IncludeAuditFields");
                data.CreatedAt = dr.GetDateTime("CreatedAt");
                data.CreatedBy = dr.GetString("CreatedBy");
                data.UpdatedAt = dr.GetDateTime("UpdatedAt");
                data.UpdatedBy = dr.GetString("UpdatedBy");
            }

            return data;
        }

        /// <summary>
        /// Insert and update send the same parameter set; these wrappers only delegate.
        /// </summary>
        private void AddInsertParametersWithValues(SqlCommand cmd, DataStructureDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, DataStructureDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// The id and both timestamps are input-output so the procedure's assigned values come
        /// back. Unlike the artefact parameters, no value is mapped to NULL here.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, DataStructureDTO data)
        {
            cmd.Parameters.AddWithValue("@DataStructureId", data.DataStructureId);
            cmd.Parameters["@DataStructureId"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@DesignVersionId", data.DesignVersionId);
            cmd.Parameters.AddWithValue("@DataStructureName", data.DataStructureName);
            cmd.Parameters.AddWithValue("@ContainsPII", data.ContainsPII);
            cmd.Parameters.AddWithValue("@IncludeAuditFields", data.IncludeAuditFields);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

            AddReturnParameter(cmd);
        }

        /// <summary>
        /// Runs only on code 0; the casts need all three outputs to hold non-null values of the
        /// right type.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, DataStructureDTO data)
        {
            data.DataStructureId = (int)cmd.Parameters["@DataStructureId"].Value;
            data.CreatedAt = (DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        /// <summary>
        /// Must be added before execution; every public method reads it by name afterwards.
        /// </summary>
        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        /// <summary>
        /// Uses CSLA's reference-counted connection per connection string; false means the argument
        /// is a connection string, not a configuration name.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
