/*
 * Makes the Core SQL StoredProcedureNameConverter available to templates as a helper type,
 * identified by the code below and described by the name TypeNameExtractor returns for it.
 */
using CalneDor.CodeGen.Templating.Discovery;
using CalneDor.Core.Templating;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Converters.SQL;

namespace CalneDor.CodeGen.Scriban.ArtefactTemplateHelperTypes.SQL
{
    class StoredProcedureNameConverter : IArtefactTemplateHelperTypeDefinitionFactory
    {
        /// <summary>
        /// Templates list their helpers by code strings of this kind in
        /// ArtefactTemplateHelperTypeCode, so changing it breaks references that spell it out.
        /// </summary>
        public const string ArtefactTemplateHelperTypeCode = "BI-SQL-StoredProcedureNameConverter";
        public ArtefactTemplateHelperTypeDefinition GetDefinition()
        {
            return new ArtefactTemplateHelperTypeDefinition()
            {
                ArtefactTemplateHelperTypeCode = ArtefactTemplateHelperTypeCode,
                ArtefactTemplateHelperTypeKnownAsName = "StoredProcedureNameConverter",
                ArtefactTemplateHelperTypeFullTypeName = TypeNameExtractor.GetUnversionedTypeName(typeof(global::CalneDor.Core.Converters.SQL.StoredProcedureNameConverter))
            };
        }
    }
}
