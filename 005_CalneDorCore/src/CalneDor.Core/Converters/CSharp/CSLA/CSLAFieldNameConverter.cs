/*
 * Builds the CSLA property-info field name for a Field by passing its FieldName to
 * CSLANameConverter.ToPropertyInfoFieldName.
 */
using CalneDor.Core.CodeGen;

namespace CalneDor.Core.Converters.CSharp.CSLA
{
    public static class CSLAFieldNameConverter
    {
        public static string ToPropertyInfoFieldName(GenerationContext generationContext, Field field)
        {
            return CSLANameConverter.ToPropertyInfoFieldName(generationContext, field.FieldName);
        }
    }
}
