/*
 * Pairs an artefact template definition with its template text as two unchecked, settable
 * properties.
 */
namespace CalneDor.CodeGen.Templating.Export
{
    using CalneDor.CodeGen.Contracts.TemplateSources;

    public class ArtefactTemplateAndTextDefinition
    {
        public ArtefactTemplateDefinition TemplateDefinition { get; set; }

        public string TemplateText { get; set; }
    }
}
