/*
 * Describes a single artefact template: its identity and category, type and language codes, name
 * and summary templates, template path, output naming and encoding, enablement, ordering, helpers
 * and properties. The defaults use the {{dataStructureName}} name placeholder and the output name
 * {{artefactName}}.cs.
 */
namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System.Collections.Generic;

  public class ArtefactTemplateDefinition
  {
    public string ArtefactTemplateCode { get; set; }
    public string ArtefactTemplateName { get; set; }
    public string ArtefactTemplateDescription { get; set; }
    public string ArtefactTemplateCategoryCode { get; set; }
    /// <summary>
    /// This default equals ArtefactTypeCodes.Item, and the language default on the next line equals
    /// CommonLanguageCodes.CSharp.
    /// </summary>
    public string ArtefactTypeCode { get; set; } = "ITEM";
    public string PrimaryLanguageCode { get; set; } = "CSHARP";
    public IList<string> AdditionalLanguageCodes { get; set; } = new List<string>();

    /// <summary> Artefact Name Template. </summary>
    public string ArtefactNameTemplate { get; set; } = "{{dataStructureName}}";

    /// <summary> Artefact Summary Template. </summary>
    public string ArtefactSummaryTemplate { get; set; } = "";

    /// <summary>
    /// Full Path of the Artefact Template with embedded Liquid style template placeholders.
    /// </summary>
    public string ArtefactTemplatePath { get; set; }
    public string OutputNamingTemplate { get; set; } = "{{artefactName}}.cs";
    /// <summary>
    /// This default equals OutputEncodingCodes.UTF16LittleEndianBOM, which
    /// OutputEncodingCodes.Unicode also holds.
    /// </summary>
    public string OutputEncodingCode { get; set; } = "UTF16LittleEndianBOM";
    public bool DefaultIsEnabled { get; set; } = true;
    public bool RequiresDataStructure { get; set; }
    public int Sequence { get; set; } = 1;
    /// <summary>
    /// Unlike the set template collections, these have public setters, so they can be replaced,
    /// including with null.
    /// </summary>
    public IList<ArtefactTemplateHelperDefinition> Helpers { get; set; } = new List<ArtefactTemplateHelperDefinition>();
    public IList<ArtefactTemplatePropertyDefinition> Properties { get; set; } = new List<ArtefactTemplatePropertyDefinition>();
  }
}
