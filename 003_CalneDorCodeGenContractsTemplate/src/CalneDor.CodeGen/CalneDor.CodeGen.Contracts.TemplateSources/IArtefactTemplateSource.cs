namespace CalneDor.CodeGen.Contracts.TemplateSources
{
  using System.Collections.Generic;

  /// <summary>
  /// Interface for a CodeGen Template Source used when retrieving a
  /// Templates.
  /// </summary>
  public interface IArtefactTemplateSource
  {
    int CodeGenTemplateSourceId { get; }
    string CodeGenTemplateSourceCode { get; }
    IReadOnlyList<ArtefactTemplateCategoryDefinition> GetArtefactTemplateCategories();
    IReadOnlyList<ArtefactTemplateDefinition> GetArtefactTemplates();
    IReadOnlyList<ArtefactTemplateHelperTypeDefinition> GetArtefactTemplateHelperTypes();
  }
}
