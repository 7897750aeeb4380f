/*
 * Fetches a template's text asynchronously as one string.
 */
using System.Threading.Tasks;

namespace CalneDor.CodeGen.Templating.TextRetrieval
{
    public interface ITemplateTextRetriever
    {
        Task<string> RetrieveTemplateTextAsync();
    }
}
