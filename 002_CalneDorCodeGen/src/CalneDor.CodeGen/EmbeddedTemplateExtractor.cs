/*
 * Reads a named manifest resource from an assembly as text, throwing ArgumentException when no
 * resource has that name.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading.Tasks;

namespace CalneDor.CodeGen
{
    public static class EmbeddedTemplateExtractor
    {
        public static async Task<string> ExtractTemplateAsync(Assembly sourceAssembly, string resourceName)
        {
            Stream templateResourceStream = sourceAssembly.GetManifestResourceStream(resourceName);
            if (templateResourceStream == null)
                throw new ArgumentException($"Failed to find resource with the name '{resourceName}'", nameof(resourceName));

            string templateText;
            // Disposing the reader also closes the resource stream; the reader detects the
            // encoding from a byte-order mark and otherwise defaults to UTF-8.
            using (StreamReader reader = new StreamReader(templateResourceStream))
            {
                templateText = await reader.ReadToEndAsync();
            }

            return templateText;
        }
    }
}
