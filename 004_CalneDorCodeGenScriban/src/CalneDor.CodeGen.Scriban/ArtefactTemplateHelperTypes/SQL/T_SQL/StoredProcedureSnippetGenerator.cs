/*
 * Registers the Core T-SQL StoredProcedureSnippetGenerator as a template helper type, returning a
 * new definition with its code, known-as name and the type name derived from the Core class.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core.Templating;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Converters.SQL.T_SQL;

namespace CalneDor.CodeGen.Scriban.ArtefactTemplateHelperTypes.SQL.T_SQL
{
    class StoredProcedureSnippetGenerator : IArtefactTemplateHelperTypeDefinitionFactory
    {
        public const string ArtefactTemplateHelperTypeCode = "BI-SQL-T_SQL-StoredProcedureSnippetGenerator";
        public ArtefactTemplateHelperTypeDefinition GetDefinition()
        {
            // Without global:: the typeof would resolve to this factory, which shares the simple
            // name and whose own namespace is searched first.
            return new ArtefactTemplateHelperTypeDefinition()
            {
                ArtefactTemplateHelperTypeCode = ArtefactTemplateHelperTypeCode,
                ArtefactTemplateHelperTypeKnownAsName = "StoredProcedureSnippetGenerator",
                ArtefactTemplateHelperTypeFullTypeName = TypeNameExtractor.GetUnversionedTypeName(typeof(global::CalneDor.Core.Converters.SQL.T_SQL.StoredProcedureSnippetGenerator))
            };
        }
    }
}
