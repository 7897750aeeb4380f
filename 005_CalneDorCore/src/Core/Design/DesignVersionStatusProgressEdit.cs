/*
 * Holds one row linking a current design version status id to a next status id and name, as a CSLA
 * editable child that is created, fetched, inserted, updated and deleted only through the child
 * data portal. Fetch copies a DesignVersionStatusProgressDTO into the registered properties and
 * then checks rules. Insert and update build a DTO from the properties, send it to
 * IDesignVersionStatusProgressRepository, and copy back the key and timestamps that come back. The
 * parent DesignVersionStatusEdit supplies the current status id at insert time, so the link to the
 * parent is set when the child is saved, not when it is created.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Design.Rules;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class DesignVersionStatusProgressEdit : BusinessBase<DesignVersionStatusProgressEdit>
  {
    #region Properties

    /// <summary>
    /// Key assigned by the repository; it has no setter and is set only from a fetched DTO or from
    /// the DTO returned by insert or update.
    /// </summary>
    public int DesignVersionStatusProgressId
    {
      get { return GetProperty(_designVersionStatusProgressIdProperty); }
    }

    public int OriginalDesignVersionStatusProgressId
    {
      get { return GetProperty(_originalDesignVersionStatusProgressIdProperty); }
    }

    /// <summary>
    /// Overwritten with the parent's DesignVersionStatusId during insert, so any value set here
    /// before the first save is replaced.
    /// </summary>
    public short CurrentDesignVersionStatusId
    {
      get { return GetProperty(_currentDesignVersionStatusIdProperty); }
      set { SetProperty(_currentDesignVersionStatusIdProperty, value); }
    }

    public short NextDesignVersionStatusId
    {
      get { return GetProperty(_nextDesignVersionStatusIdProperty); }
      set { SetProperty(_nextDesignVersionStatusIdProperty, value); }
    }

    /// <summary>
    /// Loaded on fetch but never put into the DTO sent to the repository; the
    /// ApplyDesignVersionStatusNameRule registered below is given this property together with
    /// NextDesignVersionStatusId.
    /// </summary>
    public string NextDesignVersionStatusName
    {
      get { return GetProperty(_nextDesignVersionStatusNameProperty); }
      set { SetProperty(_nextDesignVersionStatusNameProperty, value); }
    }

    /// <summary>
    /// Set to local DateTime.Now on create, then replaced by the value the repository returns after
    /// insert or update.
    /// </summary>
    [Required]
    public DateTime CreatedAt
    {
      get { return GetProperty(_createdAtProperty); }
    }

    /// <summary>
    /// Taken from the current user's identity name on create; with no user or identity that name is
    /// null, and the [Required] check reports it as broken after CheckRules.
    /// </summary>
    [Required]
    public string CreatedBy
    {
      get { return GetProperty(_createdByProperty); }
      set { SetProperty(_createdByProperty, value); }
    }

    [Required]
    public DateTime UpdatedAt
    {
      get { return GetProperty(_updatedAtProperty); }
    }

    [Required]
    public string UpdatedBy
    {
      get { return GetProperty(_updatedByProperty); }
      set { SetProperty(_updatedByProperty, value); }
    }
    #endregion

    /// <summary>
    /// Each field backs the public property of the same name: GetProperty and SetProperty go
    /// through it with authorization and rule checks, while LoadProperty and ReadProperty skip
    /// those checks.
    /// </summary>
    private static readonly PropertyInfo<int> _designVersionStatusProgressIdProperty = RegisterProperty<int>(nameof(DesignVersionStatusProgressId));
    private static readonly PropertyInfo<int> _originalDesignVersionStatusProgressIdProperty = RegisterProperty<int>(nameof(OriginalDesignVersionStatusProgressId));
    private static readonly PropertyInfo<short> _currentDesignVersionStatusIdProperty = RegisterProperty<short>(nameof(CurrentDesignVersionStatusId));
    private static readonly PropertyInfo<short> _nextDesignVersionStatusIdProperty = RegisterProperty<short>(nameof(NextDesignVersionStatusId));
    private static readonly PropertyInfo<string> _nextDesignVersionStatusNameProperty = RegisterProperty<string>(nameof(NextDesignVersionStatusName));
    private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
    private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
    private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
    private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

    #region Factory Methods

    /// <summary>
    /// Private so that instances come only from the data portal, which calls the child create and
    /// fetch methods below.
    /// </summary>
    private DesignVersionStatusProgressEdit() 
    { 
      /* Require use of factory methods */ 
    }

    #endregion    
    #region Business Rules

    protected override void AddBusinessRules()
    {
      // The base call registers the rules CSLA builds from data annotation attributes such as
      // [Required] before the custom rule is added.
      base.AddBusinessRules();

      // The rule is given the next status id and name properties, and it runs on the CheckRules
      // calls made in create and fetch.
      BusinessRules.AddRule(new ApplyDesignVersionStatusNameRule(_nextDesignVersionStatusIdProperty, _nextDesignVersionStatusNameProperty));
    }
    #endregion

    #region Authorization Rules

    /// <summary>
    /// Adds no authorization rules, so this type declares no role restriction of its own.
    /// </summary>
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
    }

    #endregion

    #region Data Access

    [CreateChild]
    protected override void DataPortal_Create()
    {
      // Inside BypassPropertyChecks the loads trigger no rule checks, so all four audit fields are
      // in place before any rule sees them; CheckRules afterwards validates the finished state
      // once.
      using (BypassPropertyChecks)
      {
        
        LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);       
        LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);       
        LoadProperty(_createdAtProperty, DateTime.Now);       
        LoadProperty(_updatedAtProperty, DateTime.Now);       
      }

      BusinessRules.CheckRules();
    }

    /// <summary>
    /// Receives a DTO that the owning list has already read and copies it through LoadObjectAsync.
    /// </summary>
    [FetchChild]
    private async Task DataPortal_FetchChildAsync(DesignVersionStatusProgressDTO data, [Inject] IDesignVersionStatusProgressRepository repository)
    {
      await LoadObjectAsync(data);
    }

    private Task LoadObjectAsync(DesignVersionStatusProgressDTO data)
    {
      // Copies every DTO column, including the next status name, without rule checks; CheckRules
      // then runs once and the method returns an already completed task.
      using (BypassPropertyChecks)
      {
                LoadProperty(_designVersionStatusProgressIdProperty, data.DesignVersionStatusProgressId);                 
                LoadProperty(_currentDesignVersionStatusIdProperty, data.CurrentDesignVersionStatusId);                 
                LoadProperty(_nextDesignVersionStatusIdProperty, data.NextDesignVersionStatusId);                 
                LoadProperty(_nextDesignVersionStatusNameProperty, data.NextDesignVersionStatusName);                 
                LoadProperty(_createdAtProperty, data.CreatedAt);                 
                LoadProperty(_createdByProperty, data.CreatedBy);                 
                LoadProperty(_updatedAtProperty, data.UpdatedAt);                 
                LoadProperty(_updatedByProperty, data.UpdatedBy);        
      }

      BusinessRules.CheckRules();
      
      return Task.CompletedTask;
    }

    [InsertChild]
    private void DataPortal_Insert(DesignVersionStatusEdit parent, [Inject] IDesignVersionStatusProgressRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      // Takes the parent's status id before the DTO is built so the inserted row points at the
      // parent; for example, a child saved under status 3 gets CurrentDesignVersionStatusId 3
      // whatever it held before.
      LoadProperty(_currentDesignVersionStatusIdProperty, parent.DesignVersionStatusId);
      var data = LoadDTO();
      data = repository.Insert(data);
      // Only the key and the two timestamps are read back from the returned DTO; its CreatedBy,
      // UpdatedBy and other values are not applied.
      LoadObjectChanges(data);
            
      // Cascades the save to any child objects held in this object's field manager.
      FieldManager.UpdateChildren(this);
    }

    [UpdateChild]
    private void DataPortal_UpdateAsync(DesignVersionStatusEdit parent, [Inject] IDesignVersionStatusProgressRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      // A clean object sends nothing to the repository, but its children are still passed to
      // UpdateChildren.
      if (IsSelfDirty)
      {
        var data = LoadDTO();
        data = repository.Update(data);
        LoadObjectChanges(data);
      }

      FieldManager.UpdateChildren(this);
    }

    /// <summary>
    /// Builds the outgoing DTO with ReadProperty, which skips authorization checks;
    /// NextDesignVersionStatusName is left out, so only the id of the next status is persisted this
    /// way.
    /// </summary>
    private DesignVersionStatusProgressDTO LoadDTO()
    {
      return new DesignVersionStatusProgressDTO()
      {
                DesignVersionStatusProgressId = ReadProperty(_designVersionStatusProgressIdProperty),         
                CurrentDesignVersionStatusId = ReadProperty(_currentDesignVersionStatusIdProperty),         
                NextDesignVersionStatusId = ReadProperty(_nextDesignVersionStatusIdProperty),         
                CreatedAt = ReadProperty(_createdAtProperty),         
                CreatedBy = ReadProperty(_createdByProperty),         
                UpdatedAt = ReadProperty(_updatedAtProperty),         
                UpdatedBy = ReadProperty(_updatedByProperty),     
      };
    }

    /// <summary>
    /// Applies the values the repository assigns, such as a new key after insert, without
    /// triggering rules.
    /// </summary>
    private void LoadObjectChanges(DesignVersionStatusProgressDTO data)
    {
      using (BypassPropertyChecks)
      {
        LoadProperty(_designVersionStatusProgressIdProperty, data.DesignVersionStatusProgressId);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
      }
    }

    [DeleteSelfChild]
    private void DataPortal_DeleteSelf(DesignVersionStatusEdit parent, [Inject] IDesignVersionStatusProgressRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      // Deletion needs only the key, read directly from the backing field.
      var data_designVersionStatusProgressId = ReadProperty(_designVersionStatusProgressIdProperty);
      repository.Delete(data_designVersionStatusProgressId);
    }
      
    #endregion
  }
}
