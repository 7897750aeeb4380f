/*
 * Builds the helper-type definition that pairs the code constant and the name
 * "CSLAFieldNameConverter" with the type name TypeNameExtractor.GetUnversionedTypeName returns for
 * the core converter type.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Scriban.ArtefactTemplateHelperTypes.CSharp.CSLA
{
    internal class CSLAFieldNameConverter
        : IArtefactTemplateHelperTypeDefinitionFactory
    {
        public const string ArtefactTemplateHelperTypeCode = "BI-CSharp-CSLA-CSLAFieldNameConverter";
        public ArtefactTemplateHelperTypeDefinition GetDefinition()
        {
            // The core type is written fully qualified because the bare name inside this class
            // would bind to this class itself. A new definition object is created on every call.
            return new ArtefactTemplateHelperTypeDefinition
            {
                ArtefactTemplateHelperTypeCode = ArtefactTemplateHelperTypeCode,
                ArtefactTemplateHelperTypeKnownAsName = "CSLAFieldNameConverter",
                ArtefactTemplateHelperTypeFullTypeName = TypeNameExtractor.GetUnversionedTypeName(typeof(CalneDor.Core.Converters.CSharp.CSLA.CSLAFieldNameConverter))
            };
        }
    }
}
