/*
 * Creates a new Artefact from a template definition, filling in a default name and default
 * parameter values. The name comes from the template's ArtefactNameTemplate with a
 * dataStructureName token. Each parameter's default comes from its DefaultValueTemplate with
 * artefactName and dataStructureName tokens. Names and defaults are both resolved through
 * Tokeniser.Replace.
 */
using System;
using System.Collections.Generic;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.Core;
using CalneDor.Core.CodeGen;

namespace CalneDor.Core
{
    public static class ArtefactFactory
    {
        public static Artefact CreateArtefactFromTemplateDefinition(ArtefactTemplateDefinition templateDefinition, DataStructure dataStructure = null)
        {
            if (templateDefinition == null)
                throw new ArgumentNullException(nameof(templateDefinition));

            Artefact artefact = new Artefact();

            // Without a data structure no name is generated, and ArtefactName keeps whatever a new
            // Artefact holds; only the parameter defaults are filled.
            if (dataStructure != null)
            {
                artefact.DataStructure = dataStructure;
                artefact.ArtefactName = GenerateDefaultArtefactName(templateDefinition, artefact.DataStructure.DataStructureName);
            }

            // This runs after the name is set because each default value template may use the
            // artefactName token.
            AddArtefactParametersFromTemplateDefinition(templateDefinition, artefact);
            
            return artefact;
        }

        public static string GenerateDefaultArtefactName(ArtefactTemplateDefinition templateDefinition, string dataStructureName)
        {
            if (templateDefinition == null)
                throw new ArgumentNullException(nameof(templateDefinition));

            // A null data structure name gives an empty name instead of an exception, but
            // templateDefinition is still checked first.
            if (dataStructureName == null)
                return String.Empty;

            Dictionary<string, string> tokenQueryDictionary = new Dictionary<string, string>(5);
            tokenQueryDictionary.Add("dataStructureName", dataStructureName);

            // Only the dataStructureName token is supplied, so the name template can draw on
            // nothing else.
            string artefactName = Tokeniser.Replace(templateDefinition.ArtefactNameTemplate, tokenQueryDictionary);
            return artefactName;
        }

        public static void AddArtefactParametersFromTemplateDefinition(ArtefactTemplateDefinition templateDefinition, Artefact artefact)
        {
            // Parameters are added in the template's property order, each computed against the
            // artefact's current name and data structure.
            foreach (ArtefactTemplatePropertyDefinition property in templateDefinition.Properties)
            {
                string defaultValue = GenerateDefaultParameterValue(property, artefact);
                artefact.Properties.Add(property.ParameterName, defaultValue);
            }
        }

        public static string GenerateDefaultParameterValue(ArtefactTemplatePropertyDefinition property, Artefact artefact)
        {
            if (property == null)
                throw new ArgumentNullException(nameof(property));

            if (artefact == null)
                throw new ArgumentNullException(nameof(artefact));

            Dictionary<string, string> tokenReplacementDictionary = new Dictionary<string, string>(5);
            tokenReplacementDictionary.Add("artefactName", artefact.ArtefactName);

            // With no data structure, both tokens resolve to the artefact name: an artefact named
            // "Orders" gives "Orders" for artefactName and for dataStructureName.
            if (artefact.DataStructure == null)
                tokenReplacementDictionary.Add("dataStructureName", artefact.ArtefactName);
            else
                tokenReplacementDictionary.Add("dataStructureName", artefact.DataStructure.DataStructureName);

            string parameterValue = Tokeniser.Replace(property.DefaultValueTemplate, tokenReplacementDictionary);

            return parameterValue;
        }
    }
}
