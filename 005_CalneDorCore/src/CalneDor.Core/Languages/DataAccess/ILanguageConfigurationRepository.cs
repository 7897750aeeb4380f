/*
 * Contract for the language configurations under one coding standard. The list fetch by standard
 * id is asynchronous; insert, update and delete by configuration id are synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages.DataAccess
{
  public interface ILanguageConfigurationRepository
  {
    Task<IList<LanguageConfigurationDTO>> FetchListAsync(int codingStandardId);
    LanguageConfigurationDTO Insert(LanguageConfigurationDTO data);
    LanguageConfigurationDTO Update(LanguageConfigurationDTO data);
    void Delete(int languageConfigurationId);
  }
}
