/*
 * Gets the text retriever for a given artefact template id, asynchronously.
 */
using System.Threading.Tasks;

namespace CalneDor.CodeGen.Templating.TextRetrieval
{
    public interface ITemplateTextRetrieverFactory
    {
        Task<ITemplateTextRetriever> GetTemplateTextRetrieverAsync(int artefactTemplateId);
    }
}
