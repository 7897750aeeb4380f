/*
 * Maps each character set name to a per-character test and applies it to whole strings. IsValid
 * and Sanitise both look the test up through GetCharacterSet, so an unknown name throws in either.
 * IsValid accepts only when every character passes, while Sanitise keeps only the characters that
 * pass.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace CalneDor.Validation.Core
{
    /// <summary>
    /// The characters that make up each named character set.
    /// </summary>
    public static class CharacterSetHelper
    {
        /// <summary>
        /// Inherits the constants of the namespace's CharacterSetTypes, which its protected
        /// constructor permits. Inside this class the short name resolves to this nested type, so
        /// the keys below read as inherited constants.
        /// </summary>
        public class CharacterSetTypes : global::CalneDor.Validation.Core.CharacterSetTypes
        {
        }

        /// <summary>
        /// Keys use the default ordinal, case-sensitive comparison, so a name must match a constant
        /// exactly. LatinFreeTextMultiLine and XMLFragment share one test, as do ArtefactName and
        /// FileName.
        /// </summary>
        private static readonly IDictionary<string, Func<char, bool>> _characterSets = new Dictionary<string, Func<char, bool>>
        {
            { CharacterSetTypes.LatinAlpha, IsLatinLetter },
            { CharacterSetTypes.LatinAlphanumeric, c => IsLatinLetterOrDigit(c) || " -".Contains(c) },
            { CharacterSetTypes.LatinFreeText, IsLatinText },
            { CharacterSetTypes.LatinFreeTextMultiLine, IsLatinMultiLineText },
            { CharacterSetTypes.TemplateCode, c => IsLatinLetterOrDigit(c) || "-_.".Contains(c) },
            { CharacterSetTypes.NamingTemplate, c => IsLatinLetterOrDigit(c) || " -_.{}:\\/()[]<>,@#$".Contains(c) },
            { CharacterSetTypes.XMLFragment, IsLatinMultiLineText },
            { CharacterSetTypes.FullFilePath, c => IsLatinText(c) && !"<>\"|?*".Contains(c) },
            { CharacterSetTypes.DataStructureName, c => IsLatinLetterOrDigit(c) || " _".Contains(c) },
            { CharacterSetTypes.ArtefactName, IsFileNameCharacter },
            { CharacterSetTypes.FileName, IsFileNameCharacter }
        };

        /// <summary>
        /// Whether every character of the value belongs to the named character set.
        /// </summary>
        public static bool IsValid(string value, string characterSetName)
        {
            var isInSet = GetCharacterSet(characterSetName);

            // An empty string passes, because All is true when there are no characters. For
            // example, "ab-1" passes TemplateCode, since '-' is in its extra characters.
            return value.All(isInSet);
        }

        /// <summary>
        /// Removes the characters of the value that do not belong to the named character set.
        /// </summary>
        public static string Sanitise(this string value, string characterSetName)
        {
            var isInSet = GetCharacterSet(characterSetName);

            // Order is kept and failing characters are dropped. For example, "a b!" under
            // TemplateCode gives "ab", since neither the space nor '!' is allowed there.
            return new string(value.Where(isInSet).ToArray());
        }

        private static Func<char, bool> GetCharacterSet(string characterSetName)
        {
            // An unrecognised name throws ArgumentOutOfRangeException, and a null name makes
            // TryGetValue throw ArgumentNullException.
            if (!_characterSets.TryGetValue(characterSetName, out var isInSet))
            {
                throw new ArgumentOutOfRangeException(nameof(characterSetName), $"Character set '{characterSetName}' is not recognised");
            }

            return isInSet;
        }

        /// <summary>
        /// ASCII letters only, so accented letters such as 'é' fail here.
        /// </summary>
        private static bool IsLatinLetter(char c) => (c >= 'A' && c <= 'Z') || (c >= 'a' && c <= 'z');

        private static bool IsLatinLetterOrDigit(char c) => IsLatinLetter(c) || (c >= '0' && c <= '9');

        /// <summary>
        /// Printable ASCII from space to '~', plus U+00A0 to U+024F (Latin-1 Supplement and Latin
        /// Extended-A and B), plus curly quotes, en and em dashes, the ellipsis and the euro sign.
        /// Tab and line breaks fail.
        /// </summary>
        private static bool IsLatinText(char c) => (c >= ' ' && c <= '~') || (c >= '\u00A0' && c <= '\u024F') || "‘’“”–—…€".Contains(c);

        /// <summary>
        /// Adds carriage return, line feed and tab to single-line Latin text.
        /// </summary>
        private static bool IsLatinMultiLineText(char c) => IsLatinText(c) || c == '\r' || c == '\n' || c == '\t';

        private static bool IsFileNameCharacter(char c) => IsLatinLetterOrDigit(c) || " -_.()".Contains(c);
    }
}
