/*
 * Loads a read-only summary of one design version by id from the spDesignVersionSummary_Fetch
 * stored procedure. It reads inside a transaction scope, maps at most one row with LoadDTO, and
 * then checks the procedure's return code. A non-zero code throws; code 0 with no row returns
 * null.
 */
using CalneDor.Core.Design.DataAccess;
using System;
using System.Text;
using System.Threading.Tasks;
using System.Data;
using System.Data.SqlClient;
using Csla.Data;
using System.Transactions;

namespace CalneDor.Persistence.MSSQL.DataAccess.Design
{
    public class DesignVersionSummaryRepository : IDesignVersionSummaryRepository
    {
        private readonly ConnectionAddressManager _addressManager;

        public DesignVersionSummaryRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        public async Task<DesignVersionSummaryDTO> FetchAsync(int designVersionId)
        {
            DesignVersionSummaryDTO data = null;
            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spDesignVersionSummary_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@DesignVersionId", designVersionId);
                        AddReturnParameter(cmd);
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            // Only the first row is mapped, and a missing row leaves data as null.
                            // Any extra rows are ignored.
                            if (dr.Read())
                                data = LoadDTO(dr);
                        }
                        // This check must come after the reader is disposed, because SqlClient
                        // sets the return value only once the reader is closed.
                        int returnValue = (int)cmd.Parameters["@ReturnValue"].Value;
                        // 0 passes, 1 and 2 map to their specific exceptions, and any other code,
                        // for example -1, throws UnknownReturnValueException.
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
                // Not reached when a code throws, so the scope is then disposed without being
                // completed.
                ts.Complete();
            }
            return data;
        }

        /// <summary>
        /// The typed getters must match the column types: most ids are read as Int32, but
        /// DesignVersionStatusId is read as Int16. NULL columns come back as defaults through
        /// SafeDataReader.
        /// </summary>
        private DesignVersionSummaryDTO LoadDTO(SafeDataReader dr)
        {
            DesignVersionSummaryDTO data = new DesignVersionSummaryDTO();
            data.DesignVersionId = dr.GetInt32("DesignVersionId");
            data.DesignId = dr.GetInt32("DesignId");
            data.SystemId = dr.GetInt32("SystemId");
            data.CodingStandardId = dr.GetInt32("CodingStandardId");
            data.DesignVersionStatusId = dr.GetInt16("DesignVersionStatusId");
            data.DesignVersionStatusName = dr.GetString("DesignVersionStatusName");
            data.CanGenerateCode = dr.GetBoolean("CanGenerateCode");
            data.DesignName = dr.GetString("DesignName");
            data.MajorVersion = dr.GetInt32("MajorVersion");
            data.MinorVersion = dr.GetInt32("MinorVersion");
            data.CreationReason = dr.GetString("CreationReason");

            return data;
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
