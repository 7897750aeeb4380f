/*
 * Looks up an artefact template's source and picks a retriever for it, either an assembly file or
 * a zip file, both found under the source path.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Templating.TextRetrieval
{
    /// <summary>
    /// Provides the retriever of an artefact template's text, according to the type of its template source.
    /// </summary>
    public class TemplateTextRetrieverFactory : ITemplateTextRetrieverFactory
    {
        public async Task<ITemplateTextRetriever> GetTemplateTextRetrieverAsync(int artefactTemplateId)
        {
            var templateAndSource = await ArtefactTemplateAndSourceInfo.GetArtefactTemplateAndSourceInfoAsync(artefactTemplateId);

            // A null, empty or whitespace source path falls back to the application's base
            // directory.
            var sourcePath = string.IsNullOrWhiteSpace(templateAndSource.CodeGenTemplateSourcePath)
                ? AppDomain.CurrentDomain.BaseDirectory
                : templateAndSource.CodeGenTemplateSourcePath;

            switch (templateAndSource.CodeGenTemplateSourceType)
            {
                case CodeGenTemplateSourceTypes.AssemblyFile:
                    // ".dll" is appended, so sub path Templates resolves to Templates.dll under
                    // the source path, and the generation template path serves as the resource
                    // name.
                    return new AssemblyFileTemplateTextRetriever(
                        Path.Combine(sourcePath, templateAndSource.CodeGenTemplateSourceSubPath + ".dll"),
                        templateAndSource.GenerationTemplatePath);

                // A zip sub path is used as given, with the generation template path as the entry
                // inside it.
                case CodeGenTemplateSourceTypes.ZipFile:
                    return new ZipFileTemplateTextRetriever(
                        Path.Combine(sourcePath, templateAndSource.CodeGenTemplateSourceSubPath),
                        templateAndSource.GenerationTemplatePath);
            }

            // Any other source type value reaches this throw.
            throw new ArgumentOutOfRangeException(nameof(artefactTemplateId), $"Logic error; unknown template source type '{templateAndSource.CodeGenTemplateSourceType}'");
        }
    }
}
