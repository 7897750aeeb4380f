/*
 * Replaces {{key}} tokens in a string with dictionary values. A null or empty source gives an
 * empty string, and with no tokens the source is returned unchanged.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace CalneDor.Core
{
    public static class Tokeniser
    {
        public static string Replace(string source, IReadOnlyDictionary<string, string> tokens)
        {
            if (string.IsNullOrEmpty(source))
            {
                return string.Empty;
            }

            if (tokens == null || tokens.Count < 1)
            {
                return source;
            }

            var result = new StringBuilder();
            result.Append(source);

            foreach (var kvp in tokens)
            {
                // Both "{{name}}" and "{{ name }}" match; any other spacing is left as plain text.
                result.Replace("{{" + kvp.Key + "}}", kvp.Value);
                result.Replace("{{ " + kvp.Key + " }}", kvp.Value);
            }

            return result.ToString();
        }
    }
}
