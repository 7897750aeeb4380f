/*
 * Caches a map from a pair of codes, a template source code and a helper type code, to the helper
 * type id, so callers can check for, find and add helper types without another repository call.
 * InitialiseAsync must run first: it fetches ArtefactTemplateHelperTypeList and refills the
 * dictionary, and the lookup and add methods then read and extend it. Keys are the two trimmed
 * codes joined by "||" and compared case-insensitively.
 */
using System;
using Csla;
using System.Threading.Tasks;
using Csla.Serialization;
using System.Collections.Generic;
using System.Linq;

namespace CalneDor.Core.Templating
{
    [Serializable]
    public class ArtefactTemplateHelperTypeLookup
    {
        
        /// <summary>
        /// Holds the pair of codes returned by the reverse lookup by id.
        /// </summary>
        public class ArtefactTemplateHelperTypeCodes
        {
            public string CodeGenTemplateSourceCode {get; set;}
            public string ArtefactTemplateHelperTypeCode {get; set;}
        }

        #region Business Methods

        public async Task InitialiseAsync()
        {

            string key;

            //Cache the existing artefact template helper type list...

            var helperTypeList = await ArtefactTemplateHelperTypeList.GetArtefactTemplateHelperTypeListAsync();

            //Load all existing helper types...
            
            _helperTypeIdDictionary.Clear();
            foreach(var helperType in helperTypeList)
            {
                key = GetLookupKey(helperType.CodeGenTemplateSourceCode, helperType.ArtefactTemplateHelperTypeCode);
                // Dictionary.Add throws ArgumentException when two helper types share the same
                // source code and helper type code after trimming and ignoring case.
                _helperTypeIdDictionary.Add(key, helperType.ArtefactTemplateHelperTypeId);
            }
        }

        /// <summary>
        /// Before InitialiseAsync has run, the dictionary is empty and this returns false.
        /// </summary>
        public bool ContainsArtefactTemplateHelperTypeCode(string templateSourceCode, string artefactTemplateHelperTypeCode)
        {
            // Null codes throw ArgumentException; empty strings are allowed through.
            if (templateSourceCode == null) { throw new ArgumentException(nameof(templateSourceCode)); }

            if (artefactTemplateHelperTypeCode == null) { throw new ArgumentException(nameof(artefactTemplateHelperTypeCode)); }

            var key = GetLookupKey(templateSourceCode, artefactTemplateHelperTypeCode);

            return _helperTypeIdDictionary.ContainsKey(key);
        }

        public int GetArtefactTemplateHelperTypeId(string templateSourceCode, string artefactTemplateHelperTypeCode)
        {
            if (templateSourceCode == null) { throw new ArgumentException(nameof(templateSourceCode)); }
            
            if (artefactTemplateHelperTypeCode == null) { throw new ArgumentException(nameof(artefactTemplateHelperTypeCode)); }

            var key = GetLookupKey(templateSourceCode, artefactTemplateHelperTypeCode);

            // An unknown pair throws ArgumentOutOfRangeException rather than returning a default
            // id.
            if (!_helperTypeIdDictionary.ContainsKey(key))
            {
                throw new ArgumentOutOfRangeException(nameof(artefactTemplateHelperTypeCode), $"Artefact template helper type code '{artefactTemplateHelperTypeCode}' not recognised!");
            }

            return _helperTypeIdDictionary[key];
        }

        public ArtefactTemplateHelperTypeCodes GetArtefactTemplateHelperTypeCodes(int artefactTemplateHelperTypeId)
        {
            // Scans the values one by one. With no match, FirstOrDefault yields a default pair
            // whose Value is 0, so the check below returns null; an id of 0 or less also returns
            // null. If the same id appears under two keys, the first entry found wins.
            var match = _helperTypeIdDictionary.FirstOrDefault(t => t.Value == artefactTemplateHelperTypeId);

            if(match.Value > 0)
            {
                // Splitting the stored key gives back the trimmed codes as first stored, so
                // "SRC||Helper" yields "SRC" and "Helper".
                var codes = match.Key.Split(new string[] { "||" }, StringSplitOptions.RemoveEmptyEntries);

                return new ArtefactTemplateHelperTypeCodes
                {
                    CodeGenTemplateSourceCode = codes[0],
                    ArtefactTemplateHelperTypeCode = codes[1],
                };
            }

            return null; 
        }

        /// <summary>
        /// A pair that is already present throws ArgumentException from Dictionary.Add.
        /// </summary>
        public void AddArtefactTemplateHelperType(string templateSourceCode, string artefactTemplateHelperTypeCode, int artefactTemplateHelperTypeId)
        {
            if (templateSourceCode == null) { throw new ArgumentException(nameof(templateSourceCode)); }

            if (artefactTemplateHelperTypeCode == null) { throw new ArgumentException(nameof(artefactTemplateHelperTypeCode)); }

            var key = GetLookupKey(templateSourceCode, artefactTemplateHelperTypeCode);

            _helperTypeIdDictionary.Add(key, artefactTemplateHelperTypeId);
        }

        private string GetLookupKey(string templateSourceCode, string artefactTemplateHelperTypeCode)
        {
            if (templateSourceCode == null) { throw new ArgumentException(nameof(templateSourceCode)); }

            if (artefactTemplateHelperTypeCode == null) { throw new ArgumentException(nameof(artefactTemplateHelperTypeCode)); }

            // Trimming, together with the case-insensitive comparer, lets " src " and "Helper"
            // match a key stored as "SRC||helper".
            templateSourceCode = templateSourceCode.Trim();
            artefactTemplateHelperTypeCode = artefactTemplateHelperTypeCode.Trim();

            var key = templateSourceCode + "||" + artefactTemplateHelperTypeCode;

            return key;
        }

        #endregion

        #region Fields

        /// <summary>
        /// Uses ordinal case-insensitive comparison with an initial capacity of 100 entries. It is
        /// instance state, so each lookup object keeps its own cache.
        /// </summary>
        readonly Dictionary<string, int> _helperTypeIdDictionary = new Dictionary<string, int>(100, StringComparer.OrdinalIgnoreCase);

        #endregion
    }
}
