/*
 * Brings the stored set template categories for one template source into line with the definitions
 * that source reports. Each definition is added when its code is not yet stored for that source,
 * in any status, or otherwise loaded and updated; stored categories of that source whose codes the
 * source no longer reports are deactivated, never deleted. The in-memory category lookup is read
 * to decide add or update and to resolve parent ids, and is kept current after additions and
 * deactivations, so a parent must be active in it before its children are handled. Outcomes and
 * validation failures accumulate in one RegistrationResult.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

using Csla;

using CalneDor.Core.Templating;

using CalneDor.CodeGen.Contracts.TemplateSources;

namespace CalneDor.CodeGen.Templating.Discovery
{
    public class ArtefactSetTemplateCategoryRegistrar
    {
        private readonly ArtefactSetTemplateCategoryDefinitionApplicator _definitionApplicator;
        /// <summary>
        /// Shared index of categories by source id and code; registration both reads it and adds or
        /// deactivates entries in it.
        /// </summary>
        private readonly ArtefactSetTemplateCategoryLookup _categoryLookup;

        public ArtefactSetTemplateCategoryRegistrar(
                ArtefactSetTemplateCategoryDefinitionApplicator definitionApplicator,
                ArtefactSetTemplateCategoryLookup categoryLookup)
        {
            _definitionApplicator = definitionApplicator;
            _categoryLookup = categoryLookup;
        }

        public async Task<RegistrationResult> RegisterArtefactSetTemplateCategoriesAsync(IArtefactSetTemplateSource templateSource)
        {
            // Perform registrations of set template categories for everything known by the source
            var registrationResult = await PerformTemplateCategoryRegistrationsAsync(templateSource);
            return registrationResult;
        }

        private async Task<RegistrationResult> PerformTemplateCategoryRegistrationsAsync(IArtefactSetTemplateSource templateSource)
        {
            var registrationResult = new RegistrationResult();
            var knownCategoryCodes = new HashSet<string>();

            // Register everything known by the source with the system
            // (insert new or update existing registrations as necessary)
            foreach (var categoryDefinition in templateSource.GetArtefactSetTemplateCategories())
            {
                // CategoryStatuses.All lets a previously deactivated category be found and
                // updated, and the applicator then sets it active again, rather than a duplicate
                // being added.
                if (!_categoryLookup.ContainsArtefactSetTemplateCategoryCode(templateSource.CodeGenTemplateSourceId, categoryDefinition.ArtefactSetTemplateCategoryCode, CategoryStatuses.All))
                {
                    await AddTemplateCategoryRegistrationAsync(templateSource.CodeGenTemplateSourceId, categoryDefinition, registrationResult);
                }
                else
                {
                    var existingCategoryId = _categoryLookup.GetArtefactSetTemplateCategoryId(templateSource.CodeGenTemplateSourceId, categoryDefinition.ArtefactSetTemplateCategoryCode, CategoryStatuses.All);
                    await UpdateTemplateCategoryRegistrationAsync(existingCategoryId, categoryDefinition, registrationResult);
                }

                // Codes are collected whether the add or update succeeded or not, so a definition
                // that failed validation is still treated as known and is not deactivated below.
                knownCategoryCodes.Add(categoryDefinition.ArtefactSetTemplateCategoryCode);
            }

            // Deactivate anything that is NOT known by the source (but exists in the registry from this source)
            // We do not actually delete anything
            await DeactivateUnknownArtefactSetTemplateCategoryRegistrationsAsync(templateSource.CodeGenTemplateSourceId, knownCategoryCodes, registrationResult);

            return registrationResult;
        }

        /// <summary>
        /// Creates a new category, fills in source, parent and definition values, and saves it only
        /// when it passes validation; an invalid one is recorded as a failure and nothing is stored
        /// or added to the lookup.
        /// </summary>
        private async Task AddTemplateCategoryRegistrationAsync(int templateSourceId, ArtefactSetTemplateCategoryDefinition categoryDefinition, RegistrationResult registrationResult)
        {
            var artefactTemplateCategory = await ArtefactSetTemplateCategoryEdit.NewArtefactSetTemplateCategoryAsync();
            artefactTemplateCategory.CodeGenTemplateSourceId = templateSourceId;
            artefactTemplateCategory.ParentArtefactSetTemplateCategoryId = GetParentTemplateCategoryId(templateSourceId, categoryDefinition, registrationResult);

            _definitionApplicator.ApplyTemplateCategoryDefinition(categoryDefinition, artefactTemplateCategory);

            if (!artefactTemplateCategory.IsValid)
            {
                registrationResult.RecordFailure(artefactTemplateCategory.BuildValidationFailureMessages());
                return;
            }

            // SaveAsync returns the saved object, which carries the id assigned on insert; that id
            // is what goes into the lookup.
            artefactTemplateCategory = await artefactTemplateCategory.SaveAsync();
            registrationResult.RecordSuccessfulAddition();

            // Adding the new category to the lookup lets later definitions in the same run name it
            // as their parent.
            _categoryLookup.AddArtefactSetTemplateCategory(artefactTemplateCategory.CodeGenTemplateSourceId, artefactTemplateCategory.ArtefactSetTemplateCategoryCode, artefactTemplateCategory.ArtefactSetTemplateCategoryId);
        }

        /// <summary>
        /// Loads the stored category by id, reapplies parent and definition values, and saves only
        /// when something changed.
        /// </summary>
        private async Task UpdateTemplateCategoryRegistrationAsync(int templateCategoryId, ArtefactSetTemplateCategoryDefinition categoryDefinition, RegistrationResult registrationResult)
        {
            var artefactTemplateCategory = await ArtefactSetTemplateCategoryEdit.GetArtefactSetTemplateCategoryAsync(templateCategoryId);

            int parentTemplateCategoryId = GetParentTemplateCategoryId(artefactTemplateCategory.CodeGenTemplateSourceId, categoryDefinition, registrationResult);
            // A negative id means the parent could not be resolved; GetParentTemplateCategoryId
            // has already recorded the failure, so the stored record is left untouched.
            if (parentTemplateCategoryId<0)
            {
                return;
            }

            artefactTemplateCategory.ParentArtefactSetTemplateCategoryId = parentTemplateCategoryId;
            _definitionApplicator.ApplyTemplateCategoryDefinition(categoryDefinition, artefactTemplateCategory);

            // Unchanged records skip both the save and the update count, so running registration
            // twice in a row reports no updates the second time.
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

        /// <summary>
        /// Reads every stored set template category, across all sources, and deactivates each one
        /// that belongs to this source but whose code is not in the known set.
        /// </summary>
        private async Task DeactivateUnknownArtefactSetTemplateCategoryRegistrationsAsync(int templateSourceId, HashSet<string> knownTemplateCategoryCodes, RegistrationResult registrationResult)
        {
            var existingRegistrations = await ArtefactSetTemplateCategoryList.GetArtefactSetTemplateCategoryListAsync();
            foreach (var existingRegistration in existingRegistrations)
            {
                // Only interested in those registrations that are provided by the source
                if (existingRegistration.CodeGenTemplateSourceId != templateSourceId)
                {
                    continue;
                }

                // Only interested in those registrations that are not known by the source
                if (knownTemplateCategoryCodes.Contains(existingRegistration.ArtefactSetTemplateCategoryCode))
                {
                    continue;
                }

                await DeactivateUnknownArtefactSetTemplateCategoryRegistrationAsync(templateSourceId, existingRegistration.ArtefactSetTemplateCategoryId, registrationResult);
            }
        }

        /// <summary>
        /// Loads the category, marks it inactive and saves only if that changed its state, so an
        /// already inactive record is not saved again. A validation failure is recorded and leaves
        /// the lookup as it was; otherwise the lookup entry is deactivated too. No success count is
        /// recorded for a deactivation.
        /// </summary>
        private async Task DeactivateUnknownArtefactSetTemplateCategoryRegistrationAsync(int templateSourceId, int artefactSetTemplateCategoryId, RegistrationResult registrationResult)
        {
            var artefactSetTemplateCategory = await ArtefactSetTemplateCategoryEdit.GetArtefactSetTemplateCategoryAsync(artefactSetTemplateCategoryId);

            artefactSetTemplateCategory.IsActive = false;

            if (artefactSetTemplateCategory.IsDirty)
            {
                if (!artefactSetTemplateCategory.IsValid)
                {
                    registrationResult.RecordFailure(artefactSetTemplateCategory.BuildValidationFailureMessages());
                    return;
                }

                await artefactSetTemplateCategory.SaveAsync();
            }

            _categoryLookup.DeactivateArtefactSetTemplateCategory(templateSourceId, artefactSetTemplateCategory.ArtefactSetTemplateCategoryCode);
        }

        /// <summary>
        /// Returns 0 when the definition has no parent, the parent's id when the parent code is
        /// active in the lookup for this source, and otherwise records a failure and returns
        /// int.MinValue as the signal that the parent is unknown.
        /// </summary>
        private int GetParentTemplateCategoryId(int templateSourceId, ArtefactSetTemplateCategoryDefinition categoryDefinition, RegistrationResult registrationResult)
        {
            var parentCategoryCode = categoryDefinition.ParentArtefactSetTemplateCategoryCode;
            if (string.IsNullOrWhiteSpace(parentCategoryCode))
            {
                // This has no parent
                return 0;
            }
            
            // Only active parents qualify, so a child cannot be attached to a category deactivated
            // earlier in this run or a previous one.
            if (!_categoryLookup.ContainsArtefactSetTemplateCategoryCode(templateSourceId, parentCategoryCode, CategoryStatuses.ActiveOnly))
            {
                registrationResult.RecordFailure($"Artefact template category code '{parentCategoryCode}' is not recognised!");
                return int.MinValue;
            }

            return _categoryLookup.GetArtefactSetTemplateCategoryId(templateSourceId, parentCategoryCode, CategoryStatuses.ActiveOnly);
        }

    }
}
