namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System.Collections.Generic;

  /// <summary>
  /// Interface for a CodeGen Template Source used when retrieving a
  /// Template of an Artefact Template Set.
  /// </summary>
  public interface IArtefactSetTemplateSource
  {
    int CodeGenTemplateSourceId { get; }
    string CodeGenTemplateSourceCode { get; }
    IReadOnlyList<ArtefactSetTemplateCategoryDefinition> GetArtefactSetTemplateCategories();
    IReadOnlyList<ArtefactSetTemplateDefinition> GetArtefactSetTemplates();
  }
}
