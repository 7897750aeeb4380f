/*
 * Converts lists of helper links between their V1 interchange shape and their definition shape.
 * Importing runs a list method over a per-item method. Exporting builds each V1 item inline in a
 * loop. Both directions copy CodeGenTemplateSourceCode and ArtefactTemplateHelperTypeCode under
 * the same names and keep source order.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System.Collections.Generic;

    using CalneDor.CodeGen.Contracts.TemplateSources;

    internal static class ArtefactTemplateHelperV1Extensions
    {
        /// <summary>
        /// Pre-sizing with Count means a null list throws before any item is read, and an empty one
        /// returns an empty result.
        /// </summary>
        internal static IList<ArtefactTemplateHelperDefinition> ToArtefactTemplateHelpers(this IList<ArtefactTemplateHelperV1> importedHelperTypes)
        {
            IList<ArtefactTemplateHelperDefinition> result = new List<ArtefactTemplateHelperDefinition>(importedHelperTypes.Count);

            foreach (var importedHelperType in importedHelperTypes)
            {
                result.Add(importedHelperType.ToArtefactTemplateHelper());
            }

            return result;
        }

        internal static ArtefactTemplateHelperDefinition ToArtefactTemplateHelper(this ArtefactTemplateHelperV1 importedHelperType)
        {
            var helper = new ArtefactTemplateHelperDefinition()
                         {
                             CodeGenTemplateSourceCode = importedHelperType.CodeGenTemplateSourceCode,
                             ArtefactTemplateHelperTypeCode = importedHelperType.ArtefactTemplateHelperTypeCode
                         };

            return helper;
        }

        /// <summary>
        /// Returns a concrete List sized to the input; the inline copy must be kept in step with
        /// ToArtefactTemplateHelper so a round trip gives the same two codes back.
        /// </summary>
        internal static List<ArtefactTemplateHelperV1> FromArtefactTemplateHelperDefinitions(this IList<ArtefactTemplateHelperDefinition> helperDefinitions)
        {
            var helperEntityList = new List<ArtefactTemplateHelperV1>(helperDefinitions.Count);

            foreach (var helperDefinition in helperDefinitions)
            {
                var helperType = new ArtefactTemplateHelperV1()
                                 {
                                     CodeGenTemplateSourceCode = helperDefinition.CodeGenTemplateSourceCode,
                                     ArtefactTemplateHelperTypeCode = helperDefinition.ArtefactTemplateHelperTypeCode
                                 };
                helperEntityList.Add(helperType);
            }

            return helperEntityList;
        }
    }
}
