/*
 * Keeps the user name and a registry of language definitions keyed by code, with one code marked
 * as primary. Adding a definition rejects any code that equals a stored one when case is ignored.
 * Lookup tries the exact code first and then scans case-insensitively.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.Core
{
    public class GenerationContext
    {
        public string UserName { get; set; }
        public string PrimaryLanguageCode { get; set; }

        /// <summary>
        /// This is an exact-key lookup: unlike GetLanguageDefinition, a code that differs only in
        /// case throws KeyNotFoundException.
        /// </summary>
        public LanguageDefinition PrimaryLanguageDefinition
        {
            get { return LanguageDefinitions[PrimaryLanguageCode]; }
        }

        public void AddLanguageDefinition(string languageCode, LanguageDefinition languageDefinition)
        {
            if (LanguageDefinitions.ContainsKey(languageCode))
            {
                throw new ArgumentException($"Definition already exists for a language with code '{languageCode}'");
            }

            // The dictionary's keys are case-sensitive, so this scan is what rejects "EN" once
            // "en" is stored.
            foreach (var existingKey in LanguageDefinitions.Keys)
            {
                if (existingKey.Equals(languageCode, StringComparison.InvariantCultureIgnoreCase))
                {
                    throw new ArgumentException($"Definition already exists for a language with code '{languageCode}'");
                }
            }

            LanguageDefinitions.Add(languageCode, languageDefinition);
        }

        public LanguageDefinition GetLanguageDefinition(string languageCode)
        {
            if (LanguageDefinitions.ContainsKey(languageCode))
            {
                return LanguageDefinitions[languageCode];
            }

            // At most one key can match here, because adding forbids case-insensitive duplicates;
            // a request for "csharp" finds "CSharp".
            foreach (var existingKey in LanguageDefinitions.Keys)
            {
                if (existingKey.Equals(languageCode, StringComparison.InvariantCultureIgnoreCase))
                {
                    return LanguageDefinitions[existingKey];
                }
            }

            throw new ArgumentOutOfRangeException("languageCode", $"There is no definition for a language with the code '{languageCode}'");
        }

        private IDictionary<string, LanguageDefinition> LanguageDefinitions { get; set; } = new Dictionary<string, LanguageDefinition>();
    }
}
