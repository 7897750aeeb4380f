/*
 * Exposes the Core C# DataReaderSnippetGenerator to templates as a helper type, pairing a fixed
 * code and known-as name with the name TypeNameExtractor gives the Core class.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core.Templating;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Converters.CSharp;

namespace CalneDor.CodeGen.Scriban.ArtefactTemplateHelperTypes.CSharp
{
    class DataReaderSnippetGenerator : IArtefactTemplateHelperTypeDefinitionFactory
    {
        public const string ArtefactTemplateHelperTypeCode = "BI-CSharp-DataReaderSnippetGenerator";
        public ArtefactTemplateHelperTypeDefinition GetDefinition()
        {
            // global:: is needed because this factory has the same simple name, so a bare typeof
            // would resolve to the factory itself.
            return new ArtefactTemplateHelperTypeDefinition()
            {
                ArtefactTemplateHelperTypeCode = ArtefactTemplateHelperTypeCode,
                ArtefactTemplateHelperTypeKnownAsName = "DataReaderSnippetGenerator",
                ArtefactTemplateHelperTypeFullTypeName = TypeNameExtractor.GetUnversionedTypeName(typeof(global::CalneDor.Core.Converters.CSharp.DataReaderSnippetGenerator))
            };
        }
    }
}
