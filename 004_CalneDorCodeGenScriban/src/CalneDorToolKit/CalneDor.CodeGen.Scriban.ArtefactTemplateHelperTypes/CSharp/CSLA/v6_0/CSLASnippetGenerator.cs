/*
 * Builds the helper-type definition that pairs the code constant and the name
 * "CSLASnippetGenerator" with the type name TypeNameExtractor.GetUnversionedTypeName returns for
 * the v6_0 core generator type.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Scriban.ArtefactTemplateHelperTypes.CSharp.CSLA.v6_0
{
    internal class CSLASnippetGenerator
        : IArtefactTemplateHelperTypeDefinitionFactory
    {
        public const string ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-v6_0-CSLASnippetGenerator";
        public ArtefactTemplateHelperTypeDefinition GetDefinition()
        {
            // The fully qualified typeof is needed because the bare name would bind to this class.
            // It also selects the v6_0 core type over the v5_5 one of the same simple name. The
            // code constant differs from the v5_5 factory's only in its version segment.
            return new ArtefactTemplateHelperTypeDefinition
            {
                ArtefactTemplateHelperTypeCode = ArtefactTemplateHelperTypeCode,
                ArtefactTemplateHelperTypeKnownAsName = "CSLASnippetGenerator",
                ArtefactTemplateHelperTypeFullTypeName = TypeNameExtractor.GetUnversionedTypeName(typeof(CalneDor.Core.Converters.CSharp.CSLA.v6_0.CSLASnippetGenerator))
            };
        }
    }
}
