/*
 * Read-only child view of one progression row that exposes only the key, the current status id,
 * the next status id and the next status name. It is filled from a DesignVersionStatusProgressDTO
 * handed in by the owning list, with no repository call, no audit fields and no business rules.
 * Its values are fixed once loaded.
 */
using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class DesignVersionStatusProgressInfo :
    ReadOnlyBase<DesignVersionStatusProgressInfo>
  {

    #region Properties

    public int DesignVersionStatusProgressId
    {
      get { return GetProperty(_designVersionStatusProgressIdProperty); }
    }

    public short CurrentDesignVersionStatusId
    {
      get { return GetProperty(_currentDesignVersionStatusIdProperty); }
    }

    public short NextDesignVersionStatusId
    {
      get { return GetProperty(_nextDesignVersionStatusIdProperty); }
    }

    public string NextDesignVersionStatusName
    {
      get { return GetProperty(_nextDesignVersionStatusNameProperty); }
    }
    #endregion

    private static readonly PropertyInfo<int> _designVersionStatusProgressIdProperty = RegisterProperty<int>(nameof(DesignVersionStatusProgressId));
    private static readonly PropertyInfo<short> _currentDesignVersionStatusIdProperty = RegisterProperty<short>(nameof(CurrentDesignVersionStatusId));
    private static readonly PropertyInfo<short> _nextDesignVersionStatusIdProperty = RegisterProperty<short>(nameof(NextDesignVersionStatusId));
    private static readonly PropertyInfo<string> _nextDesignVersionStatusNameProperty = RegisterProperty<string>(nameof(NextDesignVersionStatusName));

    #region Factory Methods


    /// <summary>
    /// Private so that instances come only from the child data portal fetch below.
    /// </summary>
    private DesignVersionStatusProgressInfo()
    {
      /* require use of factory methods */
    }

    [FetchChild]
    private async Task DataPortal_FetchChildAsync(DesignVersionStatusProgressDTO data)
    {
      await LoadObjectAsync(data);
    }

    /// <summary>
    /// Copies the four DTO fields with LoadProperty, which skips authorization; the properties have
    /// no setters, so this is the only place values are set, and the task returned is already
    /// complete.
    /// </summary>
    private Task LoadObjectAsync(DesignVersionStatusProgressDTO data)
    {
            LoadProperty(_designVersionStatusProgressIdProperty, data.DesignVersionStatusProgressId);         
            LoadProperty(_currentDesignVersionStatusIdProperty, data.CurrentDesignVersionStatusId);         
            LoadProperty(_nextDesignVersionStatusIdProperty, data.NextDesignVersionStatusId);         
            LoadProperty(_nextDesignVersionStatusNameProperty, data.NextDesignVersionStatusName);     
      return Task.CompletedTask;
    }

    #endregion
  }
}
