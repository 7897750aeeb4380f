/*
 * Holds one fieldset row as a read-only CSLA child object. The data portal builds it through the
 * private constructor and then runs the FetchChild method with a FieldsetDTO, which copies each
 * DTO value into the registered properties; FieldsetList creates one of these per DTO this way.
 * Every property has only a getter, so values are set only through LoadObjectAsync.
 */
using System;
using System.Linq;
using System.Threading.Tasks;
using Csla;
using Csla.Rules.CommonRules;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class FieldsetInfo : ReadOnlyBase<FieldsetInfo>
  {
    #region Properties

    /// <summary>
    /// Each static PropertyInfo registers its property with CSLA; the getters read through it, so
    /// values are kept by the field manager rather than in ordinary fields.
    /// </summary>
    private static readonly PropertyInfo<int> _fieldsetIdProperty = RegisterProperty<int>(nameof(FieldsetId));
    public int FieldsetId
    {
      get => GetProperty(_fieldsetIdProperty);
    }

    private static readonly PropertyInfo<int> _dataStructureIdProperty = RegisterProperty<int>(nameof(DataStructureId));
    public int DataStructureId
    {
      get => GetProperty(_dataStructureIdProperty);
    }

    private static readonly PropertyInfo<string> _fieldsetNameProperty = RegisterProperty<string>(nameof(FieldsetName));
    public string FieldsetName
    {
      get => GetProperty(_fieldsetNameProperty);
    }

    private static readonly PropertyInfo<long> _fieldsetBehavioursProperty = RegisterProperty<long>(nameof(FieldsetBehaviours));
    public long FieldsetBehaviours
    {
      get => GetProperty(_fieldsetBehavioursProperty);
    }

    private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
    public int Sequence
    {
      get => GetProperty(_sequenceProperty);
    }
    #endregion

    #region Constructor

    private FieldsetInfo()
    {
      // Prevent direct creation
    }

    #endregion

    #region DataPortalOperations

    /// <summary>
    /// Reached through DataPortal.FetchChildAsync&lt;FieldsetInfo&gt;(dto); the FieldsetDTO
    /// parameter type is what lets the portal pick this method.
    /// </summary>
    [FetchChild]
#pragma warning disable CSLA0005 // Async factory methods that take parent properties should be named FetchChildAsync
    private async Task DataPortal_FetchChildAsync(FieldsetDTO data)
#pragma warning restore CSLA0005 // Async factory methods that take parent properties should be named FetchChildAsync
    {
      await LoadObjectAsync(data);
    }

    #endregion

    #region Data Access
    /// <summary>
    /// Loads the fieldset properties from the data passed in by the data portal.
    /// </summary>
    /// <param name="data">A FieldsetDTO passed from the calling method</param>
    private Task LoadObjectAsync(FieldsetDTO data)
    {
      // LoadProperty writes without authorization checks or change tracking, which a getter-only
      // read-only object needs in order to fill itself.
      LoadProperty(_fieldsetIdProperty, data.FieldsetId);
      LoadProperty(_dataStructureIdProperty, data.DataStructureId);
      LoadProperty(_fieldsetNameProperty, data.FieldsetName);
      LoadProperty(_fieldsetBehavioursProperty, data.FieldsetBehaviours);
      LoadProperty(_sequenceProperty, data.Sequence);
      // The work is synchronous; the completed task only lets the fetch method await it.
      return Task.CompletedTask;
    }

    #endregion
  }
}
