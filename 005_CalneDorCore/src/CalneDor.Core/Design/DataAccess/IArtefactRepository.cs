/*
 * Contract for artefact persistence. Lists and trees are fetched per design version id and single
 * artefacts by artefact id. Insert and update return the resulting DTO asynchronously.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Design.DataAccess
{
  public interface IArtefactRepository
  {
    Task<IList<ArtefactDTO>> FetchListAsync(int designVersionId);
    Task<IList<ArtefactTreeNodeDTO>> FetchTreeAsync(int designVersionId);
    Task<ArtefactDTO> FetchAsync(int artefactId);
    Task<ArtefactDTO> InsertAsync(ArtefactDTO data);
    Task<ArtefactDTO> UpdateAsync(ArtefactDTO data);
    Task DeleteAsync(int artefactId);
  }
}
