/*
 * Contract for an artefact's properties. The list fetch by artefact id is asynchronous, while
 * insert and update return DTOs synchronously and delete works by property id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IArtefactPropertyRepository
  {
    Task<IList<ArtefactPropertyDTO>> FetchListAsync(int artefactId);
    ArtefactPropertyDTO Insert(ArtefactPropertyDTO data);
    ArtefactPropertyDTO Update(ArtefactPropertyDTO data);
    void Delete(int artefactPropertyId);
  }
}
