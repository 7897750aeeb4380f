/*
 * Input for compiling a template: its name and its source text.
 */
using CalneDor.Core.CodeGen;

namespace CalneDor.CodeGen
{
    public class CompilationParameters
    {
        public string TemplateName { get; set; }
        public string TemplateText { get; set; }
    }
}
