/*
 * Reads, for one artefact template, the list of helper entries joined with their helper type and
 * template source details, through a single stored procedure on SQL Server. FetchListAsync runs
 * the procedure inside a transaction scope, maps each row with LoadDTO, and accepts the result
 * only when the procedure's return code is 0. The class has no write methods.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
    public class ArtefactTemplateHelperInfoRepository : IArtefactTemplateHelperInfoRepository
    {
        private readonly ConnectionAddressManager _addressManager;

        public ArtefactTemplateHelperInfoRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }

        /// <summary>
        /// The procedure is filtered by artefactTemplateId; a template with no helpers gives an
        /// empty list, not null.
        /// </summary>
        public async Task<IList<ArtefactTemplateHelperInfoDTO>> FetchListAsync(int artefactTemplateId)
        {
            IList<ArtefactTemplateHelperInfoDTO> list = new List<ArtefactTemplateHelperInfoDTO>();

            using (var ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
            {
                using (var connectionManager = GetConnectionManager())
                {
                    using (var cmd = connectionManager.Connection.CreateCommand())
                    {
                        cmd.CommandText = "spArtefactTemplateHelperInfoList_Fetch";
                        cmd.CommandType = CommandType.StoredProcedure;
                        cmd.Parameters.AddWithValue("@ArtefactTemplateId", artefactTemplateId);
                        AddReturnParameter(cmd);

                        // The reader is disposed before @ReturnValue is read, because SqlClient
                        // fills return parameters only after the reader closes.
                        using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
                        {
                            while (dr.Read())
                            {
                                list.Add(LoadDTO(dr, Fieldset.LightweightList));
                            }
                        }
                        // Code 0 succeeds, 1 and 2 throw specific exceptions, and any other value
                        // throws UnknownReturnValueException, leaving the scope uncompleted.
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
            return list;
        }

        /// <summary>
        /// Reads the same six columns whatever fieldset is passed; SafeDataReader gives empty
        /// strings for NULL text columns and 0 for NULL ids.
        /// </summary>
        private ArtefactTemplateHelperInfoDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
        {
            return new ArtefactTemplateHelperInfoDTO
            {
                ArtefactTemplateHelperId = dr.GetInt32("ArtefactTemplateHelperId"),
                ArtefactTemplateId = dr.GetInt32("ArtefactTemplateId"),
                CodeGenTemplateSourceCode = dr.GetString("CodeGenTemplateSourceCode"),
                ArtefactTemplateHelperTypeCode = dr.GetString("ArtefactTemplateHelperTypeCode"),
                ArtefactTemplateHelperTypeKnownAsName = dr.GetString("ArtefactTemplateHelperTypeKnownAsName"),
                ArtefactTemplateHelperTypeFullTypeName = dr.GetString("ArtefactTemplateHelperTypeFullTypeName")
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
        /// The connection string is fetched by the name "CalneDor" and the false flag makes CSLA
        /// use it as a literal connection string.
        /// </summary>
        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            return ConnectionManager<SqlConnection>.GetManager(
                _addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
        
}
