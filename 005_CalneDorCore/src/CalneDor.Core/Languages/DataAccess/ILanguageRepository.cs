/*
 * Contract for language persistence, with an unfiltered list fetch and asynchronous fetch, insert,
 * update and delete by language id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages.DataAccess
{
  public interface ILanguageRepository
  {
    Task<IList<LanguageDTO>> FetchListAsync();
    Task<LanguageDTO> FetchAsync(int languageId);
    Task<LanguageDTO> InsertAsync(LanguageDTO data);
    Task<LanguageDTO> UpdateAsync(LanguageDTO data);
    Task DeleteAsync(int languageId);
  }
}
