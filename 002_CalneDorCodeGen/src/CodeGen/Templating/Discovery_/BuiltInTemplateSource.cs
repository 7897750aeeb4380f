/*
 * Holds the code that identifies the built-in template source.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen
{
    public class BuiltInTemplateSource
    {
        public const string CodeGenTemplateSourceCode = "BUILTIN";
    }
}
