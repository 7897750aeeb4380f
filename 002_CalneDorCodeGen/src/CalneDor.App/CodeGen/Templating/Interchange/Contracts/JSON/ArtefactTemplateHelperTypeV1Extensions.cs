/*
 * Converts lists of helper types between their V1 interchange shape and their definition shape.
 * Importing goes through a list method that calls the per-item method for each entry. Exporting
 * builds each V1 item inline, since there is no matching per-item export method. Both directions
 * keep the three field names unchanged and keep list order.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System.Collections.Generic;

    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal static class ArtefactTemplateHelperTypeV1Extensions
    {
        /// <summary>
        /// The result is sized to the input count up front; an empty input gives an empty list and
        /// a null input throws on Count.
        /// </summary>
        internal static IList<ArtefactTemplateHelperTypeDefinition> ToHelperTypes(this IList<ArtefactTemplateHelperTypeV1> importedHelperTypes)
        {
            IList<ArtefactTemplateHelperTypeDefinition> result = new List<ArtefactTemplateHelperTypeDefinition>(importedHelperTypes.Count);

            foreach (var importedHelperType in importedHelperTypes)
            {
                result.Add(importedHelperType.ToHelperType());
            }

            return result;
        }

        /// <summary>
        /// Copies the three fields into a new definition without checking them.
        /// </summary>
        internal static ArtefactTemplateHelperTypeDefinition ToHelperType(this ArtefactTemplateHelperTypeV1 importedHelperType)
        {
            var helper = new ArtefactTemplateHelperTypeDefinition()
                         {
                             ArtefactTemplateHelperTypeCode = importedHelperType.ArtefactTemplateHelperTypeCode,
                             ArtefactTemplateHelperTypeKnownAsName = importedHelperType.ArtefactTemplateHelperTypeKnownAsName,
                             ArtefactTemplateHelperTypeFullTypeName = importedHelperType.ArtefactTemplateHelperTypeFullTypeName
                         };

            return helper;
        }

        /// <summary>
        /// Returns a concrete List, not the IList the import returns; any change to the field copy
        /// here must be matched in ToHelperType to keep the two directions in step.
        /// </summary>
        internal static List<ArtefactTemplateHelperTypeV1> FromHelperTypeDefinitions(this IList<ArtefactTemplateHelperTypeDefinition> helperTypeDefinitions)
        {
            var helperTypeList = new List<ArtefactTemplateHelperTypeV1>(helperTypeDefinitions.Count);

            foreach (var helperTypeDefinition in helperTypeDefinitions)
            {
                var helperType = new ArtefactTemplateHelperTypeV1()
                                 {
                                     ArtefactTemplateHelperTypeCode = helperTypeDefinition.ArtefactTemplateHelperTypeCode,
                                     ArtefactTemplateHelperTypeKnownAsName = helperTypeDefinition.ArtefactTemplateHelperTypeKnownAsName,
                                     ArtefactTemplateHelperTypeFullTypeName = helperTypeDefinition.ArtefactTemplateHelperTypeFullTypeName
                                 };
                helperTypeList.Add(helperType);
            }

            return helperTypeList;
        }
    }
}
