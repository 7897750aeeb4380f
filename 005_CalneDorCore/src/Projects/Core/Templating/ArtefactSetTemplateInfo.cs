/*
 * Read-only summary of an artefact set template, built only as a child from a DTO that a parent
 * such as ArtefactSetTemplateList passes to DataPortal.FetchChild. It carries the id, code, name,
 * description and source id. It has no category, sequence, audit fields or child collections, so
 * it is not a full view of the template.
 */
using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;

namespace CalneDor.Core.Templating
{
  [Serializable]
  public class ArtefactSetTemplateInfo : ReadOnlyBase<ArtefactSetTemplateInfo>
  {
    private static readonly PropertyInfo<int> _artefactSetTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactSetTemplateId));
    public int ArtefactSetTemplateId
    {
      get { return GetProperty<int>(_artefactSetTemplateIdProperty); }
    }

    private static readonly PropertyInfo<string> _artefactSetTemplateCodeProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateCode));
    public string ArtefactSetTemplateCode
    {
      get { return GetProperty<string>(_artefactSetTemplateCodeProperty); }
    }

    private static readonly PropertyInfo<string> _artefactSetTemplateNameProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateName));
    public string ArtefactSetTemplateName
    {
      get { return GetProperty<string>(_artefactSetTemplateNameProperty); }
    }

    private static readonly PropertyInfo<string> _artefactSetTemplateDescriptionProperty = RegisterProperty<string>(nameof(ArtefactSetTemplateDescription));
    public string ArtefactSetTemplateDescription
    {
      get { return GetProperty<string>(_artefactSetTemplateDescriptionProperty); }
    }

    private static readonly PropertyInfo<int> _codeGenTemplateSourceIdProperty = RegisterProperty<int>(nameof(CodeGenTemplateSourceId));
    public int CodeGenTemplateSourceId
    {
      get { return GetProperty<int>(_codeGenTemplateSourceIdProperty); }
    }

    private ArtefactSetTemplateInfo()
    { /* Prevent direct creation */ }

    /// <summary>
    /// Called by the DataPortal for each DTO handed to FetchChild. There is no root fetch, so this
    /// type cannot be loaded on its own.
    /// </summary>
    [FetchChild]
    private async Task DataPortal_FetchChild(ArtefactSetTemplateDTO data)
    {
      await LoadObjectAsync(data);
    }

    /// <summary>
    /// The work is synchronous and returns a completed task. LoadProperty bypasses authorization
    /// and rules, so no BypassPropertyChecks block is needed.
    /// </summary>
    private Task LoadObjectAsync(ArtefactSetTemplateDTO data)
    {
      LoadProperty<int>(_artefactSetTemplateIdProperty, data.ArtefactSetTemplateId);
      LoadProperty<string>(_artefactSetTemplateCodeProperty, data.ArtefactSetTemplateCode);
      LoadProperty<string>(_artefactSetTemplateNameProperty, data.ArtefactSetTemplateName);
      LoadProperty<string>(_artefactSetTemplateDescriptionProperty, data.ArtefactSetTemplateDescription);
      LoadProperty<int>(_codeGenTemplateSourceIdProperty, data.CodeGenTemplateSourceId);

      return Task.CompletedTask;
    }
  }
}
