/*
 * Fetches the summary info for a single artefact template through a stored procedure, using the
 * same pattern as the full template repository. The return value is read only after the reader is
 * disposed, codes 1 and 2 map to their own exceptions, and any code other than 0 throws. The
 * transaction scope is completed only on code 0. Null is returned when the procedure succeeds but
 * returns no row.
 */
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using System.Transactions;
using Csla.Data;
using CalneDor.Core;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.Templating
{
  public class ArtefactTemplateSummaryInfoRepository : IArtefactTemplateSummaryInfoRepository
  {
    private readonly ConnectionAddressManager _addressManager;

    /// <summary>
    /// LoadDTO accepts this value but reads the same three columns whichever value is passed.
    /// </summary>
    private enum Fieldset : byte
    {
      All,
      LightweightList
    }


    public ArtefactTemplateSummaryInfoRepository(ConnectionAddressManager addressManager)
    {
      _addressManager = addressManager;
    }

    #region SummaryInfo

    /// <summary>
    /// Reads only the first row, and returns null when none comes back with code 0.
    /// </summary>
    public async Task<ArtefactTemplateSummaryInfoDTO> FetchAsync(int artefactTemplateId)
    {
      ArtefactTemplateSummaryInfoDTO data = null;

      using (TransactionScope ts = TransactionScopeFactory.CreateSuppressedReadCommittedTransaction())
      {
        using (ConnectionManager<SqlConnection> connectionManager = GetConnectionManager())
        {
          using (SqlCommand cmd = connectionManager.Connection.CreateCommand())
          {
            cmd.CommandText = "spArtefactTemplateSummaryInfo_Fetch";
            cmd.CommandType = CommandType.StoredProcedure;

            cmd.Parameters.AddWithValue("@ArtefactTemplateId", artefactTemplateId);

            AddReturnParameter(cmd);

            using (var dr = new SafeDataReader(await cmd.ExecuteReaderAsync()))
            {
              if (dr.Read())
              {
                data = LoadDTO(dr, Fieldset.All);
              }
            }

            switch ((int)cmd.Parameters["@ReturnValue"].Value)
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

    #endregion

    #region Standard DAL Load Helper Methods

    /// <summary>
    /// The result carries only the identifier, language code and encoding; the encoding is read as
    /// a 16-bit integer before the cast to the enum.
    /// </summary>
    private ArtefactTemplateSummaryInfoDTO LoadDTO(SafeDataReader dr, Fieldset fieldset)
    {
      var data = new ArtefactTemplateSummaryInfoDTO();

      data.ArtefactTemplateId = dr.GetInt32("ArtefactTemplateId");
      data.PrimaryGenerationLanguageCode = dr.GetString("PrimaryGenerationLanguageCode");
      data.OutputEncoding = (OutputEncodings)dr.GetInt16("OutputEncodingId");
      
      return data;
    }

    private void AddReturnParameter(SqlCommand cmd)
    {
      cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
      cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
    }

    private ConnectionManager<SqlConnection> GetConnectionManager()
    {
      // Uses the same connection-string name as the full template repository, so both repositories
      // run against the same database.
      return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
    }

    #endregion
  }
}
