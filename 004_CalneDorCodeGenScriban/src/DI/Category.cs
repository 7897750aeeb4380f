/*
 * Describes the "DI" template category as a child of the "ITEMS-CSHARP" category. Each call to
 * GetDefinition builds a new definition object.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

namespace CalneDor.CodeGen.Scriban.Templates.CSharp.DI
{
    class Category: IArtefactTemplateCategoryDefinitionFactory
    {

        public const string CategoryCode = "ITEMS-CSHARP-DI";

        /// <summary>
        /// This category sets DefaultIsEnabled to false. Sibling categories such as DataAccess
        /// leave it unset and so keep the type's default.
        /// </summary>
        public ArtefactTemplateCategoryDefinition GetDefinition()
            => new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = CategoryCode,
                ArtefactTemplateCategoryName = "DI",
                ParentArtefactTemplateCategoryCode = "ITEMS-CSHARP",
                DefaultIsEnabled = false,
                Sequence = 4
             };
    }
}
