/*
 * Maps a pair of template codes to a template id in memory, loading the pairs from
 * ArtefactTemplateList in InitialiseAsync and accepting more through AddArtefactTemplate. Each
 * pair is trimmed and joined with "||" into one key, compared ordinally ignoring case, so " ab "
 * and "Cd" give "ab||Cd", which also matches "AB||cd". Before InitialiseAsync runs, the map is
 * empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
    public class ArtefactTemplateLookup
    {
        public async Task InitialiseAsync()
        {
            ArtefactTemplateList list = await ArtefactTemplateList.GetArtefactTemplateListAsync();

            // Clearing only after the fetch leaves earlier entries in place if the fetch fails.
            // Add throws ArgumentException when two items give the same key.
            _templateIdDictionary.Clear();
            foreach (var item in list)
            {
                var lookupKey = GetLookupKey(item.CodeGenTemplateSourceCode, item.ArtefactTemplateCode);
                _templateIdDictionary.Add(lookupKey, item.ArtefactTemplateId);
            }
        }
      
        public bool ContainsArtefactTemplateCode(string templateSourceCode, string artefactTemplateCode)
        {
            if (artefactTemplateCode == null)
            {
                throw new ArgumentException(nameof(artefactTemplateCode));
            }

            var lookupKey = GetLookupKey(templateSourceCode, artefactTemplateCode);
            return _templateIdDictionary.ContainsKey(lookupKey);
        }

        public int GetArtefactTemplateId(string templateSourceCode, string artefactTemplateCode)
        {
            if (artefactTemplateCode == null)
            {
                throw new ArgumentException(nameof(artefactTemplateCode));
            }

            var lookupKey = GetLookupKey(templateSourceCode, artefactTemplateCode);
            if (!_templateIdDictionary.ContainsKey(lookupKey))
            {
                // int.MinValue marks an unknown pair, so callers must test for it rather than for
                // zero.
                return int.MinValue;
            }

            return _templateIdDictionary[lookupKey];
        }

        public class ArtefactTemplateCodes
        {
            public string CodeGenTemplateSourceCode { get; set; }
            public string ArtefactTemplateCode { get; set; }
        }

        public ArtefactTemplateCodes GetArtefactTemplateCodes(int artefactTemplateId)
        {
            // Scans every entry. With no match, FirstOrDefault yields a default pair whose Value
            // is 0, so ids of zero or below return null.
            var item = _templateIdDictionary.FirstOrDefault(t => t.Value == artefactTemplateId);
            if (item.Value > 0)
            {
                // Splits the key back into its codes, so "ab||Cd" gives "ab" and "Cd", in trimmed
                // form and in the casing first stored.
                var lookupKey = item.Key.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);
                return new ArtefactTemplateCodes
                {
                    CodeGenTemplateSourceCode = lookupKey[0],
                    ArtefactTemplateCode = lookupKey[1]
                };
            }

            return null;
        }

        public void AddArtefactTemplate(String templateSourceCode, string artefactTemplateCode, int artefactTemplateId)
        {
            if (artefactTemplateCode == null)
            {
                throw new ArgumentException(nameof(artefactTemplateCode));
            }

            var lookupKey = GetLookupKey(templateSourceCode, artefactTemplateCode);
            // Throws ArgumentException when the pair is already present, even if it differs only
            // in case or surrounding spaces.
            _templateIdDictionary.Add(lookupKey, artefactTemplateId);
        }

        private string GetLookupKey(string templateSourceCode, string artefactTemplateCode)
        {
            if (templateSourceCode == null)
            {
                throw new ArgumentException(nameof(templateSourceCode));
            }

            if (artefactTemplateCode == null)
            {
                throw new ArgumentException(nameof(artefactTemplateCode));
            }

            templateSourceCode = templateSourceCode.Trim();
            artefactTemplateCode = artefactTemplateCode.Trim();
            
            return templateSourceCode+"||"+artefactTemplateCode;
        }

        private readonly Dictionary<string, int> _templateIdDictionary = new Dictionary<string, int>(capacity: 100, comparer: StringComparer.OrdinalIgnoreCase);
    }
}
