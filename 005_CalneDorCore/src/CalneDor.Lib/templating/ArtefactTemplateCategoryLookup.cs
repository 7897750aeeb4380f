/*
 * In-memory index from template source id plus category code to category id and an active flag.
 * InitialiseAsync fills it once from the full category list; afterwards callers test for a code,
 * resolve it to an id, add newly created categories and mark categories inactive, all without
 * going back to the data store. Keys come from GetLookupKey, so every method matches codes
 * case-insensitively and ignores surrounding spaces.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
  public class ArtefactTemplateCategoryLookup
  {
    /// <summary>
    /// The ordinal case-insensitive comparer maps codes that differ only in letter case to one
    /// entry; 100 is the initial capacity, not a limit.
    /// </summary>
    private readonly Dictionary<string, CategoryEntry> _categoryDictionary = new Dictionary<string, CategoryEntry>(100, StringComparer.OrdinalIgnoreCase);

    public async Task InitialiseAsync()
    {
      string key;
      CategoryEntry lookup;

      // Every listed category is added as active, because the list items carry no active flag.
      // Calling this twice, or listing two categories with the same source id and code, makes
      // Dictionary.Add throw.
      ArtefactTemplateCategoryList categoryList = await ArtefactTemplateCategoryList.GetArtefactTemplateCategoryListAsync();
      foreach (ArtefactTemplateCategoryInfo category in categoryList)
      {
        key = GetLookupKey(category.CodeGenTemplateSourceId, category.ArtefactTemplateCategoryCode);
        lookup = new CategoryEntry(category.ArtefactTemplateCategoryId, category.CodeGenTemplateSourceId, true);
        _categoryDictionary.Add(key, lookup);
      }
    }

    public bool ContainsArtefactTemplateCategoryCode(int templateSourceId, string artefactTemplateCategoryCode, CategoryStatuses categoryStatus)
    {
      string key;

      if (artefactTemplateCategoryCode == null)
        throw new ArgumentException(nameof(artefactTemplateCategoryCode));

      key = GetLookupKey(templateSourceId, artefactTemplateCategoryCode);
      return _categoryDictionary.ContainsKey(key);
    }

    public int GetArtefactTemplateCategoryId(int templateSourceId, string artefactTemplateCategoryCode, CategoryStatuses categoryStatus)
    {
      string key;
      CategoryEntry lookup;

      if (artefactTemplateCategoryCode == null)
        throw new ArgumentException(nameof(artefactTemplateCategoryCode));

      key = GetLookupKey(templateSourceId, artefactTemplateCategoryCode);
      // An unknown key and an inactive entry both throw ArgumentOutOfRangeException with different
      // messages; with CategoryStatuses.All an inactive entry still resolves to its id.
      if (!_categoryDictionary.ContainsKey(key))
        throw new ArgumentOutOfRangeException(nameof(artefactTemplateCategoryCode), $"Artefact template category code '{artefactTemplateCategoryCode}' not recognised!");

      lookup = _categoryDictionary[key];
      if (!CategoryStatusMatches(lookup, categoryStatus))
        throw new ArgumentOutOfRangeException(nameof(artefactTemplateCategoryCode), $"Artefact template category code '{artefactTemplateCategoryCode}' represents an inactive category!");

      return lookup.ArtefactTemplateCategoryId;
    }

    public void AddArtefactTemplateCategory(int templateSourceId, string artefactTemplateCategoryCode, int artefactTemplateCategoryId)
    {
      string key;
      CategoryEntry lookup;

      if (artefactTemplateCategoryCode == null)
        throw new ArgumentException(nameof(artefactTemplateCategoryCode));

      key = GetLookupKey(templateSourceId, artefactTemplateCategoryCode);
      lookup = new CategoryEntry(artefactTemplateCategoryId, templateSourceId, true);
      // Throws ArgumentException if the key already exists, for example when adding source 3 with
      // code 'web' after '3||WEB' was loaded.
      _categoryDictionary.Add(key, lookup);
    }

    public void DeactivateArtefactTemplateCategory(int templateSourceId, string artefactTemplateCategoryCode)
    {
      string key;

      if (artefactTemplateCategoryCode == null)
        throw new ArgumentException(nameof(artefactTemplateCategoryCode));

      key = GetLookupKey(templateSourceId, artefactTemplateCategoryCode);
      // An unknown code is ignored; entries are only flagged, never removed, so the key stays
      // taken for AddArtefactTemplateCategory.
      if (!_categoryDictionary.ContainsKey(key))
        return;

      _categoryDictionary[key].IsActive = false;
    }

    /// <summary>
    /// Example: source 3 and code ' Web ' give '3||Web', which the case-insensitive dictionary
    /// treats as the same key as '3||web'.
    /// </summary>
    private string GetLookupKey(int templateSourceId, string artefactTemplateCategoryCode)
    {
      if (artefactTemplateCategoryCode == null)
        throw new ArgumentException(nameof(artefactTemplateCategoryCode));

      artefactTemplateCategoryCode = artefactTemplateCategoryCode.Trim();
      return $"{templateSourceId}||{artefactTemplateCategoryCode}";
    }

    private bool CategoryStatusMatches(CategoryEntry categoryEntry, CategoryStatuses categoryStatus)
    {
      // Only All and Active are handled; any other value throws.
      switch (categoryStatus)
      {
        case CategoryStatuses.All:
          return true;
        case CategoryStatuses.Active:
          return categoryEntry.IsActive;
        default:
          throw new ArgumentOutOfRangeException("Logic error; unknown category status requested!");
      }
    }

    /// <summary>
    /// Mutable entry, so deactivation can change IsActive in place inside the dictionary.
    /// </summary>
    private class CategoryEntry
    {
      public CategoryEntry(int artefactSetTemplateCategoryId, int codeGenTemplateSourceId, bool isActive)
      {
        ArtefactTemplateCategoryId = artefactSetTemplateCategoryId;
        CodeGenTemplateSourceId = codeGenTemplateSourceId;
        IsActive = isActive;
      }

      public int ArtefactTemplateCategoryId { get; set; }

      public int CodeGenTemplateSourceId { get; set; }

      public bool IsActive { get; set; } = true;
    }
  }
}
