/*
 * Joins role names into a comma-separated list of double-quoted string literals for generated C#
 * code; a null or empty list yields an empty string.
 */
using System;
using System.Collections.Generic;
using System.Text;

namespace CalneDor.Core.Converters.CSharp
{
    public static class AuthorisationSnippetGenerator
    {
        public static string GetRoleDefinitionString(GenerationContext generationContext, IList<String> roleNames)
        {
            if (generationContext == null)
            {
                throw new ArgumentNullException("generationContext");
            }

            if (roleNames == null || roleNames.Count < 1)
            {
                return String.Empty;
            }

            String roleName;
            StringBuilder result = new StringBuilder();

            // Each name is trimmed and blank ones are dropped, and the separator is written only
            // once something is already in the result, so " Admin", " ", "User" gives "Admin",
            // "User" with no stray commas.
            foreach (String role in roleNames)
            {
                roleName = role.Trim();

                if (!String.IsNullOrEmpty(roleName))
                {
                    if (result.Length > 0)
                    {
                        result.Append(", ");
                    }

                    result.Append("\"" + roleName + "\"");
                }

            }

            return result.ToString();
        }
    }
}
