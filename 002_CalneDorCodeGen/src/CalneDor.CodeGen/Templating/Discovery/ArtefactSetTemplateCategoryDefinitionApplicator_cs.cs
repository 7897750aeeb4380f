/*
 * Copies a definition's code, name and sequence onto an editable set template category and always
 * sets it active, so applying a definition to a previously deactivated record reactivates it.
 * Parent and source ids are left for the caller to set.
 */
using CalneDor.Core.Templating;

using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class ArtefactSetTemplateCategoryDefinitionApplicator
    {
        public void ApplyTemplateCategoryDefinition(ArtefactSetTemplateCategoryDefinition categoryDefinition, ArtefactSetTemplateCategoryEdit artefactTemplateCategory)
        {
            artefactTemplateCategory.ArtefactSetTemplateCategoryCode = categoryDefinition.ArtefactSetTemplateCategoryCode;
            artefactTemplateCategory.ArtefactSetTemplateCategoryName = categoryDefinition.ArtefactSetTemplateCategoryName;
            artefactTemplateCategory.IsActive = true;
            artefactTemplateCategory.Sequence = categoryDefinition.Sequence;
        }
    }
}
