/*
 * Registers the Core T-SQL TableSnippetGenerator as a template helper type; GetDefinition keeps no
 * state and returns a new definition on every call.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core.Templating;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Converters.SQL.T_SQL;

namespace CalneDor.CodeGen.Scriban.ArtefactTemplateHelperTypes.SQL.T_SQL
{
    class TableSnippetGenerator : IArtefactTemplateHelperTypeDefinitionFactory
    {
        /// <summary>
        /// The code follows the BI-SQL-T_SQL- prefix of its sibling, mirroring the namespace path,
        /// and is the string templates put in ArtefactTemplateHelperTypeCode.
        /// </summary>
        public const string ArtefactTemplateHelperTypeCode = "BI-SQL-T_SQL-TableSnippetGenerator";
        public ArtefactTemplateHelperTypeDefinition GetDefinition()
        {
            return new ArtefactTemplateHelperTypeDefinition()
            {
                ArtefactTemplateHelperTypeCode = ArtefactTemplateHelperTypeCode,
                ArtefactTemplateHelperTypeKnownAsName = "TableSnippetGenerator",
                ArtefactTemplateHelperTypeFullTypeName = TypeNameExtractor.GetUnversionedTypeName(typeof(global::CalneDor.Core.Converters.SQL.T_SQL.TableSnippetGenerator))
            };
        }
    }
}
