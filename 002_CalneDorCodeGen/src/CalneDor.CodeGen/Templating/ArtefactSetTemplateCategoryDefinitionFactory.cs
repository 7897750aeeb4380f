/*
 * Turns an artefact set template category business object into its definition. The parent's
 * numeric id is replaced by the parent's code, taken from a lookup of all categories.
 */
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core.Templating;

namespace CalneDor.CodeGen.Templating
{
    /// <summary>
    /// Creates the definition of an artefact set template category from its business object.
    /// </summary>
    public class ArtefactSetTemplateCategoryDefinitionFactory
    {
        /// <summary>
        /// Maps category id to code; it is null until InitialiseAsync has run, and the first
        /// conversion runs it if no caller did.
        /// </summary>
        private IDictionary<int, string> _categoryCodes;

        public async Task InitialiseAsync()
        {
            var categories = await ArtefactSetTemplateCategoryList.GetArtefactSetTemplateCategoryListAsync();
            _categoryCodes = categories.ToDictionary(c => c.ArtefactSetTemplateCategoryId, c => c.ArtefactSetTemplateCategoryCode);
        }

        public async Task<ArtefactSetTemplateCategoryDefinition> FromArtefactSetTemplateCategoryEditAsync(ArtefactSetTemplateCategoryEdit category)
        {
            if (_categoryCodes == null)
            {
                await InitialiseAsync();
            }

            // A parent id that matches no loaded category gives an empty string, not null, as the
            // parent code. Categories added after loading are not in the lookup.
            return new ArtefactSetTemplateCategoryDefinition
            {
                ArtefactSetTemplateCategoryCode = category.ArtefactSetTemplateCategoryCode,
                ArtefactSetTemplateCategoryName = category.ArtefactSetTemplateCategoryName,
                ParentArtefactSetTemplateCategoryCode = _categoryCodes.TryGetValue(category.ParentArtefactSetTemplateCategoryId, out var parentCode) ? parentCode : string.Empty,
                Sequence = category.Sequence
            };
        }
    }
}
