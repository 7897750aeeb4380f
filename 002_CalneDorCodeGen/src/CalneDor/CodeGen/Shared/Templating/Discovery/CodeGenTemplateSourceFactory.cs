/*
 * Picks the template source implementation for a stored template source record by its source type.
 * Assembly folders and zip folders each get their own class, both built with the same logger and
 * source info. Any other source type throws ArgumentOutOfRangeException.
 */
using CalneDor.CodeGen.Templating.Discovery.AssemblyFiles;
using CalneDor.CodeGen.Templating.Discovery.ZipFiles;
using CalneDor.Core.Templating;

using Microsoft.Extensions.Logging;

using System;

namespace CalneDor.CodeGen.Templating.Discovery
{
    internal static class CodeGenTemplateSourceFactory
    {
        /// <summary>
        /// Retrieve an instance of a codegen template source object based on the code gen template source type provided.
        /// </summary>
        public static ICodeGenTemplateSource CreateCodeGenTemplateSource(ILogger logger, CodeGenTemplateSourceInfo templateSourceInfo)
        {
            // Each call returns a new instance. Nothing is cached between calls.
            switch (templateSourceInfo.CodeGenTemplateSourceType)
            {
                case CodeGenTemplateSourceTypes.AssemblyFilesInFolder: return new AssemblyFileCodeGenTemplateSource( logger, templateSourceInfo );
                case CodeGenTemplateSourceTypes.ZipFilesInFolder: return new ZipFileCodeGenTemplateSource( logger, templateSourceInfo );
            }

            // The message goes in the parameter-name slot and the property name in the message
            // slot. This is because the two-string ArgumentOutOfRangeException constructor takes
            // the parameter name first and the message second.
            throw new ArgumentOutOfRangeException( "Logic error; unknown template source type requested!", nameof(CodeGenTemplateSourceInfo.CodeGenTemplateSourceType) );
        }
    }
}
