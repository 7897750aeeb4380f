/*
 * Records that an artefact was generated by calling the spArtefact_RecordGeneration stored
 * procedure and copying back the timestamp the procedure returns. RecordAsync builds the
 * parameters, runs the procedure on a connection from CSLA's ConnectionManager, then turns the
 * integer return code into either success or an exception. The parameter names used when adding
 * parameters must match the names used when reading them back.
 */
using System.Data;
using System.Data.SqlClient;
using System.Threading.Tasks;
using Csla.Data;
using CalneDor.Core.CodeGen.DataAccess;

namespace CalneDor.Persistence.MSSQL.DataAccess.CodeGen
{
    // https://docs.microsoft.com/en-us/previous-versions/dotnet/articles/cc511040(v=vs.100)
    public class ArtefactGenerationRecorderRepository : IArtefactGenerationRecorderRepository
    {
        private readonly ConnectionAddressManager _addressManager;

        public ArtefactGenerationRecorderRepository(ConnectionAddressManager addressManager)
        {
            _addressManager = addressManager;
        }
        
        /// <summary>
        /// Returns the same DTO instance it was given, with GeneratedAt replaced by the procedure's
        /// output value; on a non-zero return code it throws and the DTO is left unchanged.
        /// </summary>
        public async Task<ArtefactGenerationRecorderDTO> RecordAsync(ArtefactGenerationRecorderDTO data)
        {
            using (var connectionManager = GetConnectionManager())
            {
                using (var cmd = connectionManager.Connection.CreateCommand())
                {
                    cmd.CommandText = "spArtefact_RecordGeneration";
                    cmd.CommandType = CommandType.StoredProcedure;
                    AddRecordParametersWithValues(cmd, data);
                    await cmd.ExecuteNonQueryAsync();
                    // The return parameter is filled only after execution, so this read must
                    // follow ExecuteNonQueryAsync. For example, 0 succeeds, 1 and 2 map to named
                    // exceptions, and any other value, such as 5, raises
                    // UnknownReturnValueException.
                    var result = (int) cmd.Parameters["@ReturnValue"].Value;
                    switch (result)
                    {
                        case 0: // Success
                            UpdateRecordDTOForManagedFields(cmd, data);
                            break;
                        case 1: throw new UnknownDatabaseException();
                        case 2: throw new IncorrectRowCountException();
                        default: throw new UnknownReturnValueException();
                    }
                }
            }

            return data;
        }
        
        private void AddRecordParametersWithValues(SqlCommand cmd, ArtefactGenerationRecorderDTO data)
        {
            cmd.Parameters.AddWithValue("@ArtefactId", data.ArtefactId);
            cmd.Parameters.AddWithValue("@GeneratedAt", data.GeneratedAt);
            // InputOutput lets the procedure overwrite the supplied time, which
            // UpdateRecordDTOForManagedFields then reads back.
            cmd.Parameters["@GeneratedAt"].Direction = ParameterDirection.InputOutput;
            cmd.Parameters.AddWithValue("@GeneratedBy", data.GeneratedBy);
            AddReturnParameter(cmd);
        }

        private void UpdateRecordDTOForManagedFields(SqlCommand cmd, ArtefactGenerationRecorderDTO data)
        {
            data.GeneratedAt = (System.DateTime)cmd.Parameters["@GeneratedAt"].Value;
        }
        
        private void AddReturnParameter(SqlCommand cmd)
        {
            cmd.Parameters.Add("@ReturnValue", SqlDbType.Int);
            cmd.Parameters["@ReturnValue"].Direction = ParameterDirection.ReturnValue;
        }

        private ConnectionManager<SqlConnection> GetConnectionManager()
        {
            // The false argument tells CSLA that the value is a connection string, not the name of
            // a configuration entry.
            return ConnectionManager<SqlConnection>.GetManager(_addressManager.GetDBConnectionString("CalneDor"), false);
        }
    }
}
