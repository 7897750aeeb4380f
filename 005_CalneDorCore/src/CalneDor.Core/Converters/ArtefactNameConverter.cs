/*
 * Builds code-generation names for an artefact by filling a per-language naming template with
 * tokens taken from the artefact and its data structure. Each type-specific getter picks a fixed
 * template code and delegates to GetTemplatedName, which uses the context's primary language. The
 * DbSet getter then passes the result through NameConverter for property-style casing. The
 * language-specific overload does the work: it builds the token dictionary, loads the language
 * definition, checks that the template code exists and hands the template and tokens to
 * Tokeniser.Replace.
 */
using System;
using System.Collections.Generic;

namespace CalneDor.Core.Converters
{
    public static class ArtefactNameConverter
    {
        public static string GetDTOTypeName(GenerationContext generationContext, CodeGen.Artefact artefact)
        {
            if (generationContext == null) throw new ArgumentNullException("generationContext");
            if (artefact == null) throw new ArgumentNullException("artefact");

            return GetTemplatedName(generationContext, artefact, "CNTC_DTO_TYPE");
        }

        public static string GetRepositoryInterfaceTypeName(GenerationContext generationContext, CodeGen.Artefact artefact)
        {
            if (generationContext == null) throw new ArgumentNullException("generationContext");
            if (artefact == null) throw new ArgumentNullException("artefact");

            return GetTemplatedName(generationContext, artefact, "CNTC_REPOSITORYINTERFACE_TYPE");
        }
         
        public static string GetEfCoreModelTypeName(GenerationContext generationContext, CodeGen.Artefact artefact)
        {
            if (generationContext == null) throw new ArgumentNullException("generationContext");
            if (artefact == null) throw new ArgumentNullException("artefact");

            return GetTemplatedName(generationContext, artefact, "CNTC_EFCORE_MODEL_TYPE");
        }

        public static string GetEfCoreDBSetPropertyName(GenerationContext generationContext, CodeGen.Artefact artefact)
        {
            if (generationContext == null) throw new ArgumentNullException("generationContext");
            if (artefact == null) throw new ArgumentNullException("artefact");

            var propName = GetTemplatedName(generationContext, artefact, "CNTC_EFCORE_DBSET_PROPERTY_NAME");
            // The template is expanded first and only its output is reshaped by
            // ToClassLevelPropertyName, so the casing applies to the fully substituted name.
            propName = NameConverter.ToClassLevelPropertyName(generationContext, propName);
            
            return propName;
        }


        public static string GetTemplatedName(GenerationContext generationContext, CodeGen.Artefact artefact, string namingTemplateCode)
        {
            if (generationContext == null) throw new ArgumentNullException("generationContext");
            if (artefact == null) throw new ArgumentNullException("artefact");
            
            // Names come from the primary language's templates; callers who need another language
            // must use the overload that takes a language code.
            return GetTemplatedName(generationContext, generationContext.PrimaryLanguageCode, artefact, namingTemplateCode);
        }

        public static string GetTemplatedName(GenerationContext generationContext, string languageCode, CodeGen.Artefact artefact, string namingTemplateCode)
        {
            if (generationContext == null) throw new ArgumentNullException("generationContext");
            if (artefact == null) throw new ArgumentNullException("artefact");

            // Fall back to using the artefact name if no custom data structure name is specified for whatever reason.
            string dataStructureName = artefact.DataStructure?.DataStructureName;
            string dataStructureOrArtefactName = dataStructureName;
            string dsName = dataStructureName;
            // A null DataStructure, a null name or a whitespace-only name all count as missing.
            // For example, DataStructureName "  " with ArtefactName "Customer" gives the
            // dataStructureName token "" and the dataStructureOrArtefactName token "Customer".
            if (String.IsNullOrWhiteSpace(dataStructureOrArtefactName))
            {
                dsName = String.Empty;
                dataStructureOrArtefactName = artefact.ArtefactName;
            }

            // These three keys are the only tokens a naming template can reference here;
            // artefactName is passed through unchanged, even when null.
            var tokenValues = new Dictionary<string, string>
            {
                {"artefactName", artefact.ArtefactName},
                {"dataStructureName", dsName},
                {"dataStructureOrArtefactName", dataStructureOrArtefactName}
            };

            // Load the convertor configuration for this language.
            LanguageDefinition languageDefinition = generationContext.GetLanguageDefinition(languageCode);

            // An unknown template code throws instead of falling back to a default name, so every
            // code requested above must exist in each language definition that is used.
            if (!languageDefinition.NamingTemplates.ContainsKey(namingTemplateCode))
                throw new ArgumentOutOfRangeException("Unknown naming template with code '" + namingTemplateCode + "' requested!");
                        
            return Tokeniser.Replace(languageDefinition.NamingTemplates[namingTemplateCode], tokenValues);
        }
        
    }
}
