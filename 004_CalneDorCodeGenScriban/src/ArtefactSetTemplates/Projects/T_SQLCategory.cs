/*
 * Describes the T-SQL project category, code PROJECTS-T_SQL, as the second child (Sequence 2) of
 * BUILT_IN-PROJECTS.
 */
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Discovery;

#nullable enable

namespace CalneDor.CodeGen.Scriban.ArtefactSetTemplates.Projects
{
    [ArtefactSetTemplateCategory]
    internal class T_SQLCategory : IArtefactSetTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// The code uses an underscore where the display name uses a hyphen; child definitions that
        /// want this parent must use the code, not the name.
        /// </summary>
        public const string CategoryCode = "PROJECTS-T_SQL";

        public ArtefactSetTemplateCategoryDefinition GetDefinition()
        {
            var retVal = new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = CategoryCode,
                ArtefactSetTemplateCategoryName = "T-SQL",
                ParentArtefactSetTemplateCategoryCode = "BUILT_IN-PROJECTS",
                Sequence = 2
            };

            return retVal;
        }
    }
}
