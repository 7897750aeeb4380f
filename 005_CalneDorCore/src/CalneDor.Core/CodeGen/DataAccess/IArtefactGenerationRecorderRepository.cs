/*
 * Contract for storing one generation record and returning the resulting DTO.
 */
using System.Threading.Tasks;

namespace CalneDor.Core.CodeGen.DataAccess
{
  public interface IArtefactGenerationRecorderRepository
  {
    Task<ArtefactGenerationRecorderDTO> RecordAsync(ArtefactGenerationRecorderDTO data);
  }
}
