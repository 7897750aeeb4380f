/*
 * Builds lookup tables of generation tokens from either an ArtefactEdit or an Artefact, plus
 * properties cascaded from ancestors. Both overloads add the ancestor properties under one prefix,
 * then the artefact name and the data structure name. Only the Artefact overload also adds the
 * artefact's own properties, under a second prefix.
 */
using CalneDor.Core.Design;
using System.Collections.Generic;

namespace CalneDor.Core.CodeGen
{
  public static class GenerationTokenFactory
  {
    public static Dictionary<string, string> BuildGenerationTokens(ArtefactEdit artefactEdit, IReadOnlyDictionary<string, string> cascadedProperties)
    {
      // 25 is only the starting capacity; the dictionary grows if more tokens are added.
      var tokenLookup = new Dictionary<string, string>(25);

      foreach (var propertyName in cascadedProperties.Keys)
      {
        var tokenName = "generation:ancestorProperty:" + propertyName;
        // Add throws ArgumentException on a duplicate key. The distinct prefixes keep ancestor,
        // own and fixed token names from colliding with one another.
        tokenLookup.Add(tokenName, cascadedProperties[propertyName]);
      }

      tokenLookup.Add("generation:artefactName", artefactEdit.ArtefactName);

      tokenLookup.Add("generation:dataStructureName", artefactEdit.DataStructureName);

      return tokenLookup;
    }

    public static Dictionary<string, string> BuildGenerationTokens(Artefact artefact, IReadOnlyDictionary<string, string> cascadedProperties)
    {
      var tokenLookup = new Dictionary<string, string>(25);

      foreach (var propertyName in cascadedProperties.Keys)
      {
        var tokenName = "generation:ancestorProperty:" + propertyName;
        tokenLookup.Add(tokenName, cascadedProperties[propertyName]);
      }

      foreach (var propertyName in artefact.Properties.Keys)
      {
        var tokenName = "generation:Property:" + propertyName;
        tokenLookup.Add(tokenName, artefact.Properties[propertyName]);
      }

      tokenLookup.Add("generation:artefactName", artefact.ArtefactName);
      
      // A null DataStructure stores a null token value instead of throwing.
      tokenLookup.Add("generation:dataStructureName", artefact.DataStructure?.DataStructureName);

      return tokenLookup;
    }
  }
}
