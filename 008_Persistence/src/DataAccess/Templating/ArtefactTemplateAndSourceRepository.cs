/*
 * Loads one combined record of an artefact template and its code-generation template source from
 * SQL Server through a stored procedure. FetchAsync gets a CSLA connection manager from
 * GetConnectionManager and attaches the return-value parameter. It reads at most one row into a
 * DTO with LoadDTO, then turns the procedure's return code into either success or an exception.
 * The connection string is looked up from the injected address manager on every call, so nothing
 * is cached between calls.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
    public class ArtefactTemplateAndSourceRepository : IArtefactTemplateAndSourceRepository
    {
        /// <summary>
        /// Only read by GetConnectionManager, which asks it for the connection string on each call.
        /// </summary>
        private readonly ConnectionAddressManager _addressManager;

        public ArtefactTemplateAndSourceRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// Returns null when the procedure reports 0 but yields no row; if several rows come back
        /// only the first is mapped. A nonzero return code throws before ts.Complete runs, so the
        /// scope is disposed uncompleted.
        /// </summary>
        public async Task<ArtefactTemplateAndSourceDTO> FetchAsync(int artefactTemplateId)
        {
            ArtefactTemplateAndSourceDTO data = null;

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactTemplateAndSource_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactTemplateId", artefactTemplateId);
                        AddReturnParameter(cmd);

                        // The return code is checked only after this reader is disposed, because
                        // SqlClient fills return and output parameters once the reader has been
                        // closed.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            if (dr.Read())
                            {
                                data = LoadDTO(dr, Fieldset.All);
                            }
                        }
                        // Code 0 succeeds, 1 and 2 throw their own exceptions, and any other value
                        // such as 5 throws UnknownReturnValueException; placing the default label
                        // before case 0 does not affect matching.
                        switch ((int) cmd.Parameters["@ReturnValue"].Value)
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
            return data;
        }

        /// <summary>
        /// SafeDataReader turns database nulls into defaults, so a null sub path arrives as an
        /// empty string and a null id as 0; the fieldset argument does not change which columns are
        /// read.
        /// </summary>
        private ArtefactTemplateAndSourceDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            return new ArtefactTemplateAndSourceDTO
            {
                ArtefactTemplateId = dr.GetInt32("ArtefactTemplateId"),
                GenerationTemplatePath = dr.GetString("GenerationTemplatePath"),
                CodeGenTemplateSourceId = dr.GetInt32("CodeGenTemplateSourceId"),
                CodeGenTemplateSourceTypeId = dr.GetInt16("CodeGenTemplateSourceTypeId"),
                CodeGenTemplateSourcePath = dr.GetString("CodeGenTemplateSourcePath"),
                CodeGenTemplateSourceSubPath = dr.GetString("CodeGenTemplateSourceSubPath"),
                IsEnabled = dr.GetBoolean("IsEnabled")
            };
        }

        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        private enum Fieldset : byte
        {
            All,
            LightweightList
        }

        /// <summary>
        /// With the false flag CSLA treats the argument as a literal connection string rather than
        /// a configuration name, and returns a manager that is shared by nested calls using the
        /// same string and closes its connection when the last user disposes it.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(
                _addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
