using System.IO;
using System.IO.Compression;
using System.Threading.Tasks;

namespace CalneDor.CodeGen.Templating.TextRetrieval
{
    /// <summary>
    /// Retrieves template text held as an entry of a template source zip file.
    /// </summary>
    internal class ZipFileTemplateTextRetriever : ITemplateTextRetriever
    {
        private readonly string _archivePathAndName;
        private readonly string _entryPath;

        public ZipFileTemplateTextRetriever(string archivePathAndName, string entryPath)
        {
            _archivePathAndName = archivePathAndName;
            _entryPath = entryPath;
        }

        public async Task<string> RetrieveTemplateTextAsync()
        {
            using (var archive = ZipFile.OpenRead(_archivePathAndName))
            {
                var entry = archive.GetEntry(_entryPath) ?? throw new FileNotFoundException($"Template '{_entryPath}' not found in '{_archivePathAndName}'");

                // StreamReader detects the byte order mark with which the export writes the text.
                using (var reader = new StreamReader(entry.Open()))
                {
                    return await reader.ReadToEndAsync();
                }
            }
        }
    }
}
