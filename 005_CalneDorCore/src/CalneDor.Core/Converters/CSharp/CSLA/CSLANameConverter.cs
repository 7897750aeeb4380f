/*
 * Converts a name to a class-level property name with NameConverter, then hands it to
 * NameTemplater with the CSLA:PropertyInfoField key and {{name}}Property as the fallback pattern.
 */
using System;

namespace CalneDor.Core.Converters.CSharp.CSLA
{
    public static class CSLANameConverter
    {
        public static string ToPropertyInfoFieldName(GenerationContext generationContext, String name)
        {
            String safePropertyName = NameConverter.ToClassLevelPropertyName(generationContext, name);

            // Default to using 'Property'
            return NameTemplater.WithNamingTemplateOrFallback(generationContext, safePropertyName, "CSLA:PropertyInfoField", "{{name}}Property");  // "[FieldName]Property"
        }
    }
}
