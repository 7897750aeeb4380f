/*
 * Reads one template's text from a resource embedded in an assembly file, named by its full path.
 */
using System.Reflection;
using System.Threading.Tasks;

namespace CalneDor.CodeGen.Templating.TextRetrieval
{
    /// <summary>
    /// Retrieves template text embedded as a resource in a template source assembly.
    /// </summary>
    internal class AssemblyFileTemplateTextRetriever : ITemplateTextRetriever
    {
        private readonly string _assemblyPathAndName;
        private readonly string _resourceName;

        public AssemblyFileTemplateTextRetriever(string assemblyPathAndName, string resourceName)
        {
            _assemblyPathAndName = assemblyPathAndName;
            _resourceName = resourceName;
        }

        public Task<string> RetrieveTemplateTextAsync()
        {
            // Assembly.LoadFrom runs on every retrieval, and the resource name goes to the
            // extractor unchanged.
            return EmbeddedTemplateExtractor.ExtractTemplateAsync(Assembly.LoadFrom(_assemblyPathAndName), _resourceName);
        }
    }
}
