/*
 * Brings the stored artefact template categories of one template source into line with the
 * category definitions that source supplies. A definition is added when the category lookup has no
 * active category with its code, and updated otherwise; its parent is resolved through the same
 * lookup. The lookup is shared state: each newly saved category is added to it and each
 * deactivated one is marked in it during the run. Categories stored for the source but no longer
 * supplied are deactivated rather than deleted.
 */
namespace CalneDor.CodeGen.Templating.Discovery
{
    using System.Collections.Generic;
    using System.Threading.Tasks;
    using CalneDor.CodeGen.Contracts.TemplateSources;
    using CalneDor.Core.Templating;

    /// <summary>
    /// Registers artefact template category definitions.
    /// </summary>
    public class ArtefactTemplateCategoryRegistrar
    {
        private readonly ArtefactTemplateCategoryDefinitionApplicator _definitionApplicator;
        /// <summary>
        /// Read to choose between add and update and to resolve parents, and written after
        /// additions and deactivations.
        /// </summary>
        private readonly ArtefactTemplateCategoryLookup _categoryLookup;

        /// <summary>
        /// Initialises a new instance of the <see cref="ArtefactTemplateCategoryRegistrar" /> class.
        /// </summary>
        /// <param name="definitionApplicator">Template category definition applicator.</param>
        /// <param name="categoryLookup">Template category lookup.</param>
        public ArtefactTemplateCategoryRegistrar(ArtefactTemplateCategoryDefinitionApplicator definitionApplicator, ArtefactTemplateCategoryLookup categoryLookup)
        {
            _definitionApplicator = definitionApplicator;
            _categoryLookup = categoryLookup;
        }

        /// <summary>
        /// Registers all artefact template category definitions.
        /// </summary>
        /// <param name="templateSource">The artefact template source.</param>
        /// <returns>
        /// A <see cref="RegistrationResult" /> containing the results of performing the registration.
        /// </returns>
        public async Task<RegistrationResult> RegisterArtefactTemplateCategoriesAsync(IArtefactTemplateSource templateSource)
        {
            return await PerformTemplateCategoryRegistrationsAsync(templateSource.CodeGenTemplateSourceId, templateSource);
        }

        private async Task<RegistrationResult> PerformTemplateCategoryRegistrationsAsync(int templateSourceId, IArtefactTemplateSource templateSource)
        {
            var registrationResult = new RegistrationResult();
            var knownTemplateCategoryCodes = new HashSet<string>();

            // Definitions are handled in the order the source yields them. A child resolves its
            // parent only if that parent was already stored and active or was added earlier in
            // this order.
            foreach (ArtefactTemplateCategoryDefinition categoryDefinition in templateSource.GetArtefactTemplateCategories())
            {
                if (!_categoryLookup.ContainsArtefactTemplateCategoryCode(templateSourceId, categoryDefinition.ArtefactTemplateCategoryCode, CategoryStatuses.Active))
                {
                    await AddTemplateCategoryRegistrationAsync(templateSourceId, categoryDefinition, registrationResult);
                }
                else
                {
                    int artefactTemplateCategoryId = _categoryLookup.GetArtefactTemplateCategoryId(templateSourceId, categoryDefinition.ArtefactTemplateCategoryCode, CategoryStatuses.Active);
                    await UpdateTemplateCategoryRegistrationAsync(artefactTemplateCategoryId, categoryDefinition, registrationResult);
                }

                // Recorded whether the add or update succeeded, so a failed definition does not
                // cause its stored category to be deactivated.
                knownTemplateCategoryCodes.Add(categoryDefinition.ArtefactTemplateCategoryCode);
            }

            // Runs only after every definition has been processed, since it needs the complete set
            // of known codes.
            await DeactivateUnknownArtefactTemplateCategoryRegistrationsAsync(templateSourceId, knownTemplateCategoryCodes, registrationResult);
            return registrationResult;
        }

        private async Task AddTemplateCategoryRegistrationAsync(int templateSourceId, ArtefactTemplateCategoryDefinition categoryDefinition, RegistrationResult registrationResult)
        {
            var artefactTemplateCategory = await ArtefactTemplateCategoryEdit.NewArtefactTemplateCategoryAsync();
            artefactTemplateCategory.CodeGenTemplateSourceId = templateSourceId;
            // The parent is resolved before the definition is applied, and a blank parent code
            // gives 0.
            artefactTemplateCategory.ParentArtefactTemplateCategoryId = GetParentTemplateCategoryId(templateSourceId, categoryDefinition, registrationResult);

            _definitionApplicator.ApplyTemplateCategoryDefinition(categoryDefinition, artefactTemplateCategory);

            if (!artefactTemplateCategory.IsValid)
            {
                registrationResult.RecordFailure(artefactTemplateCategory.BuildValidationFailureMessages());
                return;
            }

            // Reassigned from SaveAsync's result, so the source id, code and id passed to the
            // lookup come from the saved object.
            artefactTemplateCategory = await artefactTemplateCategory.SaveAsync();
            registrationResult.RecordSuccessfulAddition();
            // Registered in the lookup so a category later in this run can name it as parent.
            _categoryLookup.AddArtefactTemplateCategory(artefactTemplateCategory.CodeGenTemplateSourceId, artefactTemplateCategory.ArtefactTemplateCategoryCode, artefactTemplateCategory.ArtefactTemplateCategoryId);
        }

        private async Task UpdateTemplateCategoryRegistrationAsync(int templateCategoryId, ArtefactTemplateCategoryDefinition categoryDefinition, RegistrationResult registrationResult)
        {
            ArtefactTemplateCategoryEdit artefactTemplateCategory = await ArtefactTemplateCategoryEdit.GetArtefactTemplateCategoryAsync(templateCategoryId);
            int parentCategoryId = GetParentTemplateCategoryId(artefactTemplateCategory.CodeGenTemplateSourceId, categoryDefinition, registrationResult);
            // A negative result means the parent code was not recognised. The failure is already
            // recorded, so the stored category is left unchanged.
            if(parentCategoryId < 0)
            {
                return;
            }
            artefactTemplateCategory.ParentArtefactTemplateCategoryId = parentCategoryId;

            _definitionApplicator.ApplyTemplateCategoryDefinition(categoryDefinition, artefactTemplateCategory);

            // Only a changed category is validated, saved and counted as an update.
            if (artefactTemplateCategory.IsDirty)
            {
                if (!artefactTemplateCategory.IsValid)
                {
                    registrationResult.RecordFailure(artefactTemplateCategory.BuildValidationFailureMessages());
                    return;
                }

                await artefactTemplateCategory.SaveAsync();
                registrationResult.RecordSuccessfulUpdate();
            }
        }

        private async Task DeactivateUnknownArtefactTemplateCategoryRegistrationsAsync(int templateSourceId, HashSet<string> knownTemplateCategoryCodes, RegistrationResult registrationResult)
        {
            // Fetched without a source filter, so each entry's source id is tested below.
            ArtefactTemplateCategoryList artefactTemplateCategories = await ArtefactTemplateCategoryList.GetArtefactTemplateCategoryListAsync();

            foreach (ArtefactTemplateCategoryInfo artefactTemplateCategory in artefactTemplateCategories)
            {
                if (artefactTemplateCategory.CodeGenTemplateSourceId == templateSourceId
                    && !knownTemplateCategoryCodes.Contains(artefactTemplateCategory.ArtefactTemplateCategoryCode))
                {
                    await DeactivateUnknownArtefactTemplateCategoryRegistrationAsync(templateSourceId, artefactTemplateCategory.ArtefactTemplateCategoryId, registrationResult);
                }
            }
        }

        private async Task DeactivateUnknownArtefactTemplateCategoryRegistrationAsync(int templateSourceId, int artefactTemplateCategoryId, RegistrationResult registrationResult)
        {
            ArtefactTemplateCategoryEdit artefactTemplateCategory = await ArtefactTemplateCategoryEdit.GetArtefactTemplateCategoryAsync(artefactTemplateCategoryId);
            // Deactivation keeps the record rather than deleting it.
            artefactTemplateCategory.IsActive = false;

            // An already inactive category is not dirty and is not saved again; deactivations are
            // never counted as successes.
            if (artefactTemplateCategory.IsDirty)
            {
                if (!artefactTemplateCategory.IsValid)
                {
                    registrationResult.RecordFailure(artefactTemplateCategory.BuildValidationFailureMessages());
                    return;
                }

                await artefactTemplateCategory.SaveAsync();
            }

            // Reached after a save or when nothing changed, but not after a validation failure.
            _categoryLookup.DeactivateArtefactTemplateCategory(templateSourceId, artefactTemplateCategory.ArtefactTemplateCategoryCode);
        }

        /// <summary>
        /// Returns 0 when there is no parent. Returns int.MinValue, with a recorded failure, when
        /// the parent code has no active category for this source. Otherwise returns the parent's
        /// id. For example, naming parent 'Core' when no active 'Core' exists records "Artefact
        /// template category code 'Core' is not recognised!".
        /// </summary>
        private int GetParentTemplateCategoryId(int templateSourceId, ArtefactTemplateCategoryDefinition categoryDefinition, RegistrationResult registrationResult)
        {
            string? parentTemplateCode = categoryDefinition.ParentArtefactTemplateCategoryCode;

            // Null, empty or whitespace codes mean a root category.
            if (string.IsNullOrWhiteSpace(parentTemplateCode))
            {
                return 0;
            }

            if (!_categoryLookup.ContainsArtefactTemplateCategoryCode(templateSourceId, parentTemplateCode, CategoryStatuses.Active))
            {
                registrationResult.RecordFailure($"Artefact template category code '{parentTemplateCode}' is not recognised!");
                return int.MinValue;
            }

            return _categoryLookup.GetArtefactTemplateCategoryId(templateSourceId, parentTemplateCode, CategoryStatuses.Active);
        }
    }
}
