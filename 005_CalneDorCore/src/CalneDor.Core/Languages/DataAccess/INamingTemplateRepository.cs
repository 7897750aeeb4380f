/*
 * Contract for the naming templates under one language configuration. The list fetch is
 * asynchronous; insert, update and delete by template id are synchronous.
 */
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Languages.DataAccess
{
  public interface INamingTemplateRepository
  {
    Task<IList<NamingTemplateDTO>> FetchListAsync(int languageConfigurationId);
    NamingTemplateDTO Insert(NamingTemplateDTO data);
    NamingTemplateDTO Update(NamingTemplateDTO data);
    void Delete(int namingTemplateId);
  }
}
