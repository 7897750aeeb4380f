namespace CalneDor.CodeGen.Templating.Discovery
{
    using CalneDor.CodeGen.Contracts.TemplateSources;
    using CalneDor.Core.Templating;

    /// <summary>
    /// Applies <see cref="ArtefactTemplateCategoryDefinition" /> instances to artefact template category business objects.
    /// </summary>
    public class ArtefactTemplateCategoryDefinitionApplicator
    {
        /// <summary>
        /// Applies the specified <paramref name="categoryDefinition" /> to an artefact template category business object.
        /// </summary>
        /// <param name="categoryDefinition">The <see cref="ArtefactTemplateCategoryDefinition" />.</param>
        /// <param name="artefactTemplateCategory">Artefact template category to receive the definition values.</param>
        public void ApplyTemplateCategoryDefinition(ArtefactTemplateCategoryDefinition categoryDefinition, ArtefactTemplateCategoryEdit artefactTemplateCategory)
        {
            artefactTemplateCategory.ArtefactTemplateCategoryCode = categoryDefinition.ArtefactTemplateCategoryCode;
            artefactTemplateCategory.ArtefactTemplateCategoryName = categoryDefinition.ArtefactTemplateCategoryName;

            artefactTemplateCategory.IsActive = true;

            if (artefactTemplateCategory.IsNew)
            {
                artefactTemplateCategory.IsEnabled = categoryDefinition.DefaultIsEnabled;
            }

            artefactTemplateCategory.Sequence = categoryDefinition.Sequence;
        }
    }
}
