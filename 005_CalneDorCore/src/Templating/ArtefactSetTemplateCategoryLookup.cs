/*
 * Keeps an in-memory index of template categories keyed by template source and category code, so
 * callers can test for a code or resolve its ID without another fetch. InitialiseAsync fills the
 * index from the category list, and Add and Deactivate then keep it in step with later changes.
 * Every public method builds its key through GetLookupKey. The two query methods filter entries
 * through CategoryStatusMatches, so callers can ask for all categories or only active ones.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Csla;
using Csla.Core;

namespace CalneDor.Core.Templating
{
    public class ArtefactSetTemplateCategoryLookup
    {
        /// <summary>
        /// Keys compare without regard to case, so codes "WEB" and "web" under the same source are
        /// one entry; 100 is only the initial capacity.
        /// </summary>
        private readonly Dictionary<string, CategoryEntry> _categoryDictionary = new Dictionary<string, CategoryEntry>(100, StringComparer.OrdinalIgnoreCase);

        /// <summary>
        /// Initialises the artefact template category set lookup by fetching the categories from the database.
        /// </summary>
        public async Task InitialiseAsync()
        {
            // Every fetched category starts as active. Dictionary.Add throws ArgumentException on
            // a key already present, so a second call on the same instance throws. Two categories
            // whose codes differ only in case or surrounding spaces under one source also throw.
            foreach (var category in await ArtefactSetTemplateCategoryList.GetArtefactSetTemplateCategoryListAsync())
            {
                var key = GetLookupKey(category.CodeGenTemplateSourceId, category.ArtefactSetTemplateCategoryCode);
                var value = new CategoryEntry(category.ArtefactSetTemplateCategoryId, category.CodeGenTemplateSourceId, true);
                _categoryDictionary.Add(key, value);
            }
        }

        /// <summary>
        /// Depending on category status search criteria, returns true if the category with the specified code and of the given category status exists.
        /// </summary>
        public bool ContainsArtefactSetTemplateCategoryCode(int templateSourceId, string artefactSetTemplateCategoryCode, CategoryStatuses categoryStatus)
        {
            if (artefactSetTemplateCategoryCode == null)
            {
                throw new ArgumentException("artefactSetTemplateCategoryCode");
            }
            
            var key = GetLookupKey(templateSourceId, artefactSetTemplateCategoryCode);

            // ContainsKey is checked first, so an unknown code returns false instead of the
            // indexer throwing KeyNotFoundException.
            return _categoryDictionary.ContainsKey(key) && CategoryStatusMatches(_categoryDictionary[key], categoryStatus);
        }

        /// <summary>
        /// Depending on category status search criteria, returns the ID associated with the category code; throws if unrecognised or not of the given status.
        /// </summary>
        public int GetArtefactSetTemplateCategoryId(int templateSourceId, string artefactSetTemplateCategoryCode, CategoryStatuses categoryStatus)
        {
            if (artefactSetTemplateCategoryCode == null)
            {
                throw new ArgumentException("artefactSetTemplateCategoryCode");
            }

            var key = GetLookupKey(templateSourceId, artefactSetTemplateCategoryCode);

            if (!_categoryDictionary.ContainsKey(key))
            {
                throw new ArgumentOutOfRangeException(nameof(artefactSetTemplateCategoryCode), $"Artefact template set category code '{artefactSetTemplateCategoryCode}' not recognised!");
            }
            
            var categoryEntry = _categoryDictionary[key];

            // With CategoryStatuses.All this check never throws; with Active it throws for a
            // deactivated entry.
            if (!CategoryStatusMatches(categoryEntry, categoryStatus))
            {
                throw new ArgumentOutOfRangeException(nameof(artefactSetTemplateCategoryCode), $"Artefact template set category code '{artefactSetTemplateCategoryCode}' represents an inactive category!");
            }

            return categoryEntry.ArtefactSetTemplateCategoryId;
        }

        /// <summary>
        /// Adds a new template category to the lookup cache.
        /// </summary>
        public void AddArtefactSetTemplateCategory(int templateSourceId, string artefactSetTemplateCategoryCode, int artefactSetTemplateCategoryId)
        {
            if (artefactSetTemplateCategoryCode == null)
            {
                throw new ArgumentException("artefactSetTemplateCategoryCode");
            }

            var key = GetLookupKey(templateSourceId, artefactSetTemplateCategoryCode);
            var value = new CategoryEntry(artefactSetTemplateCategoryId, templateSourceId, true);
            // Add is used rather than the indexer, so registering a code already present under
            // this source throws instead of overwriting its ID.
            _categoryDictionary.Add(key, value);
        }

        /// <summary>
        /// Deactivates the category with the given category code if it currently exists in the lookup cache.
        /// </summary>
        public void DeactivateArtefactSetTemplateCategory(int templateSourceId, string artefactSetTemplateCategoryCode)
        {
            if (artefactSetTemplateCategoryCode == null)
            {
                throw new ArgumentException("artefactSetTemplateCategoryCode");
            }

            var key = GetLookupKey(templateSourceId, artefactSetTemplateCategoryCode);

            if (!_categoryDictionary.ContainsKey(key))
            {
                return;
            }
            // CategoryEntry is a class, so setting the flag through the indexer changes the stored
            // entry in place. The entry stays in the index and still matches CategoryStatuses.All.
            _categoryDictionary[key].IsActive = false;
        }
        
        private string GetLookupKey(int templateSourceId, string artefactSetTemplateCategoryCode)
        {
            if (artefactSetTemplateCategoryCode == null)
            {
                throw new ArgumentException("artefactSetTemplateCategoryCode");
            }

            // Trimming makes " web " and "web" the same code: for source 3 both give the key
            // "3||web", and the dictionary comparer absorbs differences in case.
            artefactSetTemplateCategoryCode = artefactSetTemplateCategoryCode.Trim();
            return $"{templateSourceId}||{artefactSetTemplateCategoryCode}";
        }

        private bool CategoryStatusMatches(CategoryEntry categoryEntry, CategoryStatuses categoryStatus)
        {
            switch (categoryStatus)
            {
                case CategoryStatuses.All:
                    return true;
                case CategoryStatuses.Active:
                    return categoryEntry.IsActive;
                // Any status value other than All or Active, such as a cast integer, ends here.
                default:
                    throw new ArgumentOutOfRangeException("Logic error; unknown category status requested!");
            }
        }

        private class CategoryEntry
        {
            public bool IsActive { get; set; } = true;
            
            public CategoryEntry(int artefactSetTemplateCategoryId, int codeGenTemplateSourceId, bool isActive)
            {
                ArtefactSetTemplateCategoryId = artefactSetTemplateCategoryId;
                CodeGenTemplateSourceId = codeGenTemplateSourceId;
                IsActive = isActive;
            }

            public int ArtefactSetTemplateCategoryId { get; set; }
            public int CodeGenTemplateSourceId { get; set; }
        }
    }
}
