/*
 * Turns an artefact template category business object into its definition. The parent's id is
 * swapped for its code from a list of all categories, loaded on first use.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Templating
{
    /// <summary>
    /// Creates the definition of an artefact template category from its business object.
    /// </summary>
    public class ArtefactTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// Maps category id to code; it is null until InitialiseAsync runs, and the first
        /// conversion calls it if needed.
        /// </summary>
        private IDictionary<int, string> _categoryCodes;

        public async Task InitialiseAsync()
        {
            var categories = await ArtefactTemplateCategoryList.GetArtefactTemplateCategoryListAsync();
            _categoryCodes = categories.ToDictionary(c => c.ArtefactTemplateCategoryId, c => c.ArtefactTemplateCategoryCode);
        }

        public async Task<ArtefactTemplateCategoryDefinition> FromArtefactTemplateCategoryEditAsync(ArtefactTemplateCategoryEdit category)
        {
            if (_categoryCodes == null)
            {
                await InitialiseAsync();
            }

            // A parent id that matches no loaded category gives a null parent code, where the set
            // template category factory gives an empty string. IsEnabled becomes the default
            // enabled state.
            return new ArtefactTemplateCategoryDefinition
            {
                ArtefactTemplateCategoryCode = category.ArtefactTemplateCategoryCode,
                ArtefactTemplateCategoryName = category.ArtefactTemplateCategoryName,
                ParentArtefactTemplateCategoryCode = _categoryCodes.TryGetValue(category.ParentArtefactTemplateCategoryId, out var parentCode) ? parentCode : null,
                DefaultIsEnabled = category.IsEnabled,
                Sequence = category.Sequence
            };
        }
    }
}
