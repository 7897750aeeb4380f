/*
 * Reads and writes the fields of a data structure through SQL Server stored procedures. The list
 * fetch is asynchronous and runs in a transaction scope. Insert, update and delete are synchronous
 * and open no scope. Every method builds a stored-procedure command with an integer return
 * parameter and turns a non-zero code into a typed exception. Insert and update share one
 * parameter builder; on code 0 they copy the server's FieldId, CreatedAt and UpdatedAt back into
 * the DTO they return.
 */
using CalneDor.Core.Design.DataAccess;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using Csla.Data;
using System.Transactions;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    public class FieldRepository : IFieldRepository
    {
        /// <summary>
        /// Passed to LoadDTO to say which column set a caller wants; FetchListAsync passes All.
        /// </summary>
        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        private readonly ConnectionAddressManager _addressManager;

        public FieldRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        public async Task<IList<FieldDTO>> FetchListAsync(int dataStructureId)
        {
            IList<FieldDTO> list = new List<FieldDTO>();
            // Complete runs only after a return code of 0; any thrown exception disposes the scope
            // without completing it.
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spFieldList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        // The data structure id is the only filter, so every field row the
                        // procedure returns for it is mapped.
                        cmd.Parameters.AddWithValue("@DataStructureId", dataStructureId);
                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            // Zero rows give an empty list. Rows are added in the order the
                            // procedure returns them, and nothing is sorted here.
                            while (dr.Read())
                                list.Add(LoadDTO(dr, Fieldset.All));
                        }
                        // The return value is read after the reader's using block closes the
                        // reader, because SqlClient sets it only then.
                        int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        switch (returnValue)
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

        /// <summary>
        /// Blocks the calling thread, unlike FetchListAsync, because it calls ExecuteNonQuery
        /// rather than its async form.
        /// </summary>
        public FieldDTO Insert(FieldDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spField_Insert";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddInsertParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    // Read straight after ExecuteNonQuery, since no reader holds back the return
                    // value.
                    int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        default:
                            throw new UnknownReturnValueException();
                        case 0:
                            // Only code 0 reaches here. The caller's DTO is changed in place, so
                            // the returned object is the one passed in.
                            UpdateDTOForManagedFields(cmd, data);
                            break;
                    }
                }
            }
            return data;
        }

        public FieldDTO Update(FieldDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spField_Update";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddUpdateParametersWithValues(cmd, data);
                    cmd.ExecuteNonQuery();
                    int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
                    {
                        case 1:
                            throw new UnknownDatabaseException();
                        case 2:
                            throw new IncorrectRowCountException();
                        // Code 3 is mapped only on update, where the current UpdatedAt is among
                        // the values sent.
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

        /// <summary>
        /// Sends only the id. A code of 2 surfaces as IncorrectRowCountException rather than a
        /// silent no-op.
        /// </summary>
        public void Delete(int fieldId)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spField_Delete";
                    cmd.CommandType = CommandType.StoredProcedure;
                    cmd.Parameters.AddWithValue("@FieldId", fieldId);
                    AddReturnParameter(cmd);
                    cmd.ExecuteNonQuery();
                    int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                    switch (returnValue)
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
        /// Column names and types must match spFieldList_Fetch: DataTypeId is smallint and the
        /// other ids are int. NULLs such as a missing DefaultValue come back as empty strings or
        /// zeros through SafeDataReader.
        /// </summary>
        private FieldDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            FieldDTO data = new FieldDTO();
            data.FieldId = dr.GetInt32("FieldId");
            data.FieldName = dr.GetString("FieldName");
            data.DataTypeId = dr.GetInt16("DataTypeId");
            data.IsUnlimitedLength = dr.GetBoolean("IsUnlimitedLength");
            data.DataLength = dr.GetInt32("DataLength");
            data.DefaultValue = dr.GetString("DefaultValue");
            data.SpecialBehaviours = dr.GetInt32("SpecialBehaviours");
            data.IsRequired = dr.GetBoolean("IsRequired");
            data.Sequence = dr.GetInt32("Sequence");
            data.CreatedAt = dr.GetDateTime("CreatedAt");
            data.CreatedBy = dr.GetString("CreatedBy");
            data.UpdatedAt = dr.GetDateTime("UpdatedAt");
            data.UpdatedBy = dr.GetString("UpdatedBy");

            return data;
        }

        private void AddInsertParametersWithValues(SqlCommand cmd, FieldDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        private void AddUpdateParametersWithValues(SqlCommand cmd, FieldDTO data)
        {
            AddSharedInsertUpdateParametersWithValues(cmd, data);
        }

        /// <summary>
        /// Every DTO value is sent whether inserting or updating. Only FieldId, CreatedAt and
        /// UpdatedAt are input/output so the procedure can send back the key and timestamps.
        /// </summary>
        private void AddSharedInsertUpdateParametersWithValues(SqlCommand cmd, FieldDTO data)
        {
            cmd.Parameters.AddWithValue("@FieldId", data.FieldId);
            cmd.Parameters["@FieldId"].Direction = ParameterDirection.InputOutput;
            // DataStructureId is sent on every insert and update, tying the field to its parent
            // structure.
            cmd.Parameters.AddWithValue("@DataStructureId", data.DataStructureId);
            cmd.Parameters.AddWithValue("@FieldName", data.FieldName);
            cmd.Parameters.AddWithValue("@DataTypeId", data.DataTypeId);
            cmd.Parameters.AddWithValue("@IsUnlimitedLength", data.IsUnlimitedLength);
            cmd.Parameters.AddWithValue("@DataLength", data.DataLength);
            cmd.Parameters.AddWithValue("@DefaultValue", data.DefaultValue);
            cmd.Parameters.AddWithValue("@SpecialBehaviours", data.SpecialBehaviours);
            cmd.Parameters.AddWithValue("@IsRequired", data.IsRequired);
            cmd.Parameters.AddWithValue("@Sequence", data.Sequence);
            cmd.Parameters.AddWithValue("@CreatedAt", data.CreatedAt);
            cmd.Parameters["@CreatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@CreatedBy", data.CreatedBy);
            cmd.Parameters.AddWithValue("@UpdatedAt", data.UpdatedAt);
            cmd.Parameters["@UpdatedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@UpdatedBy", data.UpdatedBy);

            AddReturnParameter(cmd);
        }

        /// <summary>
        /// These are unboxing casts, so the procedure must send back an int and two datetimes. For
        /// example, a FieldId sent as 0 on insert might come back as 42 and be stored in the DTO.
        /// </summary>
        private void UpdateDTOForManagedFields(SqlCommand cmd, FieldDTO data)
        {
            data.FieldId = (System.Int32)cmd.Parameters["@FieldId"].Value;
            data.CreatedAt = (System.DateTime)cmd.Parameters["@CreatedAt"].Value;
            data.UpdatedAt = (System.DateTime)cmd.Parameters["@UpdatedAt"].Value;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            // The ReturnValue direction picks up the procedure's RETURN status, which every method
            // checks against 0.
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            // The false argument makes CSLA treat the string as a connection string rather than as
            // a configuration entry name.
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
