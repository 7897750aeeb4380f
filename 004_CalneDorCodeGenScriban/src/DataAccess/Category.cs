/*
 * Describes the "Data Access" template category beneath "ITEMS-CSHARP" with Sequence 3. Each call
 * to GetDefinition builds a new definition object.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DataAccess
{
    class Category: IArtefactTemplateCategoryDefinitionFactory
    {

        public const string CategoryCode = "ITEMS-CSHARP-DATA_ACCESS";

        /// <summary>
        /// DefaultIsEnabled is not set here, so it keeps the definition type's default. The DI
        /// category, by contrast, sets it to false explicitly.
        /// </summary>
        public ArtefactTemplateCategoryDefinition GetDefinition()
            => new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "Data Access",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP",
                Sequence = 3
             };
    }
}
