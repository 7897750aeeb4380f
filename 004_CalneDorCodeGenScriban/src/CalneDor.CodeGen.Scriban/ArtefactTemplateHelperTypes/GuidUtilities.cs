/*
 * Registers the Core GuidUtilities converter as a template helper type; each GetDefinition call
 * builds a new definition holding the code, the name GuidUtilities and the extracted type name.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core.Templating;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Converters;

namespace CalneDor.CodeGen.Scriban.ArtefactTemplateHelperTypes
{
    class GuidUtilities : IArtefactTemplateHelperTypeDefinitionFactory
    {
        public const string ArtefactTemplateHelperTypeCode = "BI-GuidUtilities";
        public ArtefactTemplateHelperTypeDefinition GetDefinition()
        {
            // The global::-qualified typeof keeps it from binding to this identically named
            // factory class.
            return new ArtefactTemplateHelperTypeDefinition()
            {
                ArtefactTemplateHelperTypeCode = ArtefactTemplateHelperTypeCode,
                ArtefactTemplateHelperTypeKnownAsName = "GuidUtilities",
                ArtefactTemplateHelperTypeFullTypeName = TypeNameExtractor.GetUnversionedTypeName(typeof(global::CalneDor.Core.Converters.GuidUtilities))
            };
        }
    }
}
