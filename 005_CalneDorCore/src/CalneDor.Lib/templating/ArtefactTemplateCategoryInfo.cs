/*
 * Read-only snapshot of one artefact template category, loaded only as a child of a list through
 * the data portal's FetchChild call. It takes the id, code, name, template source id, parent id
 * and sequence from an ArtefactTemplateCategoryDTO and exposes them through getters only; the
 * active, enabled and audit fields in the DTO are not carried over.
 */
using CalneDor.Core.Templating.DataAccess;
using Csla;
using System;
using System.Threading.Tasks;

namespace CalneDor.Core.Templating
{
  /// <summary>
  ///   Readonly business object for an artefact template category
  /// </summary>
  [Serializable]
  public class ArtefactTemplateCategoryInfo : ReadOnlyBase<ArtefactTemplateCategoryInfo>
  {
    #region Default properties

    /// <summary>
    /// Registered property metadata; the CSLA field manager stores the values, and only
    /// LoadProperty sets them.
    /// </summary>
    private static readonly PropertyInfo<int> _artefactTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateCategoryId));
    private static readonly PropertyInfo<string> _artefactTemplateCategoryCodeProperty = RegisterProperty<string>(nameof(ArtefactTemplateCategoryCode));
    private static readonly PropertyInfo<string> _artefactTemplateCategoryNameProperty = RegisterProperty<string>(nameof(ArtefactTemplateCategoryName));
    private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
    private static readonly PropertyInfo<int> _parentArtefactTemplateCategoryIdProperty = RegisterProperty<int>(nameof(ParentArtefactTemplateCategoryId));
    private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));

    public int ArtefactTemplateCategoryId => GetProperty(_artefactTemplateCategoryIdProperty);

    public string ArtefactTemplateCategoryCode => GetProperty(_artefactTemplateCategoryCodeProperty);

    public string ArtefactTemplateCategoryName => GetProperty(_artefactTemplateCategoryNameProperty);

    public int CodeGenTemplateSourceId => GetProperty(_codeGenTemplateSourceIdProperty);

    public int ParentArtefactTemplateCategoryId => GetProperty(_parentArtefactTemplateCategoryIdProperty);

    public int Sequence => GetProperty(_sequenceProperty);

    #endregion

    #region Constructor

    // Make default constructor unavailable to require use of factory methods
    private ArtefactTemplateCategoryInfo()
    { /* Require use of factory methods */ }

    #endregion

    #region Data Access

    /// <summary>
    /// Called by the data portal when the list fetches a child with a DTO; no repository is used,
    /// so the DTO must already hold all the values.
    /// </summary>
    [FetchChild]
    private async Task DataPortal_FetchChild(ArtefactTemplateCategoryDTO data)
    {
      await LoadObjectAsync(data);
    }

    private Task LoadObjectAsync(ArtefactTemplateCategoryDTO data)
    {
      // LoadProperty writes the values without authorization checks, so loading does not depend on
      // the caller's read permissions; a null DTO throws at the first member access.
      LoadProperty(_artefactTemplateCategoryIdProperty, data.ArtefactTemplateCategoryId);
      LoadProperty(_artefactTemplateCategoryCodeProperty, data.ArtefactTemplateCategoryCode);
      LoadProperty(_artefactTemplateCategoryNameProperty, data.ArtefactTemplateCategoryName);
      LoadProperty(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);
      LoadProperty(_parentArtefactTemplateCategoryIdProperty, data.ParentArtefactTemplateCategoryId);
      LoadProperty(_sequenceProperty, data.Sequence);
      return Task.CompletedTask;
    }

    #endregion
  }
}
