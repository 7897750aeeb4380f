/*
 * Contract for listing language definitions asynchronously for a given coding standard id.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages.DataAccess
{
  public interface ILanguageDefinitionRepository
  {
    Task<IList<LanguageDefinitionDTO>> FetchListAsync(int codingStandardId);
  }
}
