/*
 * Represents one editable member of a fieldset, tying a field to it with a position (Sequence) and
 * audit stamps, as a CSLA child saved through its FieldsetEdit parent. An object starts either
 * from CreateChild, which stamps the current user and time, or from FetchChild, which copies a
 * FieldsetMemberDTO. On save the portal calls Insert, Update or DeleteSelf with the parent and an
 * injected IFieldsetMemberRepository. Each write builds a DTO with LoadDTO, sends it, and reads
 * the store-assigned id and timestamps back with LoadObjectChanges. Insert also rewrites FieldId
 * through the data structure's field list before writing.
 */
using Csla;
using Csla.Core;
using Csla.Rules.CommonRules;
using CalneDor.Core.Design.DataAccess;
using CalneDor.Core.Design.Rules;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Threading.Tasks;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class FieldsetMemberEdit : BusinessBase<FieldsetMemberEdit>
  {
    #region Properties
    private static readonly PropertyInfo<int> _fieldsetMemberIdProperty = RegisterProperty<int>(nameof(FieldsetMemberId));
    public int FieldsetMemberId
    {
      get => GetProperty(_fieldsetMemberIdProperty);
    }

    private static readonly PropertyInfo<int> _fieldsetIdProperty = RegisterProperty<int>(nameof(FieldsetId));
    public int FieldsetId
    {
      get { return GetProperty(_fieldsetIdProperty); }
      set { SetProperty(_fieldsetIdProperty, value); }
    }

    private static readonly PropertyInfo<int> _fieldIdProperty = RegisterProperty<int>(nameof(FieldId));
    public int FieldId
    {
      get => GetProperty(_fieldIdProperty);
      set => SetProperty(_fieldIdProperty, value);
    }

    /// <summary>
    /// FieldName has no setter and LoadDTO does not send it back; in the methods shown it is filled
    /// only from the fetched DTO.
    /// </summary>
    private static readonly PropertyInfo<string> _fieldNameProperty = RegisterProperty<string>(nameof(FieldName));
    public string FieldName
    {
      get => GetProperty(_fieldNameProperty);
    }

    private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
    public int Sequence
    {
      get => GetProperty(_sequenceProperty);
      set => SetProperty(_sequenceProperty, value);
    }
    private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
    [Required]
    public DateTime CreatedAt
    {
      get => GetProperty(_createdAtProperty);
    }

    private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
    /// <summary>
    /// RequiredAttribute fails on a null or empty string, so a create with no signed-in identity
    /// leaves CreatedBy and UpdatedBy broken.
    /// </summary>
    [Required]
    public string CreatedBy
    {
      get => GetProperty(_createdByProperty);
      set => SetProperty(_createdByProperty, value);
    }

    private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
    [Required]
    public DateTime UpdatedAt
    {
      get => GetProperty(_updatedAtProperty);
    }

    private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
    [Required]
    public string UpdatedBy
    {
      get => GetProperty(_updatedByProperty);
      set => SetProperty(_updatedByProperty, value);
    }

    #endregion

    #region  Declaration constructor

    private FieldsetMemberEdit()
    {
      // Prevent direct creation
    }

    #endregion

    #region Overrides

    protected override void AddBusinessRules()
    {
      base.AddBusinessRules();

      // The rule receives both FieldId and FieldName; like other CSLA rules it is evaluated on
      // each BusinessRules.CheckRules call, so the create and fetch paths below apply it after
      // loading.
      BusinessRules.AddRule(new ApplyFieldsetMemberFieldNameRule(_fieldIdProperty, _fieldNameProperty));
    }

    #endregion

    #region DataPortal_Create

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
    }


    /// <summary>
    /// Runs when a new member is created as a child; both audit names come from the current
    /// principal and both timestamps use local time, then CheckRules evaluates Required and the
    /// field-name rule at once so the new object reports its broken rules immediately.
    /// </summary>
    [CreateChild]
    protected override void DataPortal_Create()
    {
      using (BypassPropertyChecks)
      {
        LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
        LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
        LoadProperty(_createdAtProperty, DateTime.Now);
        LoadProperty(_updatedAtProperty, DateTime.Now);
      }
      BusinessRules.CheckRules();
    }
    #endregion

    #region CRUDOperations

    /// <summary>
    /// Called once per DTO by FieldsetMemberEdits.LoadObjectsAsync; the DTO selects this method and
    /// the repository parameter is supplied by dependency injection.
    /// </summary>
    [FetchChild]
#pragma warning disable CSLA0005 // Async factory methods that take parent properties should be named FetchChildAsync
    private async Task DataPortal_FetchChildAsync(FieldsetMemberDTO data, [Inject] IFieldsetMemberRepository repository)
#pragma warning restore CSLA0005 // Async factory methods that take parent properties should be named FetchChildAsync
    {
      await LoadObjectAsync(data);
    }

    private Task LoadObjectAsync(FieldsetMemberDTO data)
    {
      // BypassPropertyChecks suspends authorization and rule checks for property writes in this
      // block; rules are then run once by CheckRules.
      using (BypassPropertyChecks)
      {
        LoadProperty(_fieldsetMemberIdProperty, data.FieldsetMemberId);
        LoadProperty(_fieldsetIdProperty, data.FieldsetId);
        LoadProperty(_fieldIdProperty, data.FieldId);
        LoadProperty(_fieldNameProperty, data.FieldName);
        LoadProperty(_sequenceProperty, data.Sequence);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_createdByProperty, data.CreatedBy);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
        LoadProperty(_updatedByProperty, data.UpdatedBy);
      }
      BusinessRules.CheckRules();
      return Task.CompletedTask;
    }

#pragma warning disable CSLA0008 // Csla.InsertChildAttribute methods should not be async
#pragma warning disable CSLA0008 // Csla.InsertChildAttribute methods should not be async
    /// <summary>
    /// Runs for a new member when the parent saves; the parent's current FieldsetId is copied in so
    /// the stored row points at that fieldset.
    /// </summary>
    [InsertChild]
    private void DataPortal_Insert(FieldsetEdit parent, [Inject] IFieldsetMemberRepository repository)
#pragma warning restore CSLA0008 // Csla.InsertChildAttribute methods should not be async
#pragma warning restore CSLA0008 // Csla.InsertChildAttribute methods should not be async
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      LoadProperty(_fieldsetIdProperty, parent.FieldsetId);

      // Must run before LoadDTO so the DTO carries the remapped FieldId.
      MapFieldId(parent);

      var dto = LoadDTO();
      // The repository returns the stored DTO; LoadObjectChanges takes its new FieldsetMemberId
      // and its timestamps.
      dto = repository.Insert(dto);
      LoadObjectChanges(dto);
      FieldManager.UpdateChildren(this);
    }

#pragma warning disable CSLA0007 // Csla.UpdateChildAttribute methods should not be async
#pragma warning disable CSLA0007 // Csla.UpdateChildAttribute methods should not be async
    [UpdateChild]
    private void DataPortal_Update(FieldsetEdit parent, [Inject] IFieldsetMemberRepository repository)
#pragma warning restore CSLA0007 // Csla.UpdateChildAttribute methods should not be async
#pragma warning restore CSLA0007 // Csla.UpdateChildAttribute methods should not be async
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      // IsSelfDirty considers only this object's own properties, so an unchanged member skips the
      // repository. FieldId is remapped only on insert, not here.
      if (IsSelfDirty)
      {
        var dto = LoadDTO();
        dto = repository.Update(dto);
        LoadObjectChanges(dto);
      }
      FieldManager.UpdateChildren(this);
    }

    /// <summary>
    /// Looks two levels above the parent for a DataStructureEdit and replaces FieldId with the
    /// FieldId of the field whose OriginalFieldId equals it. Example: member FieldId 12 and a field
    /// with OriginalFieldId 12 and FieldId 40 gives 40; with no match, 12 stays. Without a
    /// DataStructureEdit there, an ArgumentNullException is thrown before anything is written.
    /// </summary>
    private void MapFieldId(FieldsetEdit parent)
    {
      if (!(parent.Parent.Parent is DataStructureEdit dataStructureEdit))
        throw new ArgumentNullException(nameof(Parent));

      var mappableFieldId = ReadProperty(_fieldIdProperty);

      var field = dataStructureEdit.Fields.FirstOrDefault(f => f.OriginalFieldId == mappableFieldId);

      if (field != null)
        LoadProperty(_fieldIdProperty, field.FieldId);
    }

    /// <summary>
    /// FieldName is not copied; only ids, Sequence and audit values reach the repository.
    /// </summary>
    private FieldsetMemberDTO LoadDTO()
    {
      return new FieldsetMemberDTO
      {
        FieldsetMemberId = ReadProperty(_fieldsetMemberIdProperty),
        FieldsetId = ReadProperty(_fieldsetIdProperty),
        FieldId = ReadProperty(_fieldIdProperty),
        Sequence = ReadProperty(_sequenceProperty),
        CreatedAt = ReadProperty(_createdAtProperty),
        CreatedBy = ReadProperty(_createdByProperty),
        UpdatedAt = ReadProperty(_updatedAtProperty),
        UpdatedBy = ReadProperty(_updatedByProperty),
      };
    }
    /// <summary>
    /// Only store-assigned values are read back; every other property keeps what was sent.
    /// </summary>
    private void LoadObjectChanges(FieldsetMemberDTO data)
    {
      using (BypassPropertyChecks)
      {
        //this sets the fieldset member ID if the object was newly created.
        LoadProperty(_fieldsetMemberIdProperty, data.FieldsetMemberId);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
      }
    }

#pragma warning disable CSLA0008 // Csla.DeleteSelfChildAttribute methods should not be async
#pragma warning disable CSLA0008 // Csla.DeleteSelfChildAttribute methods should not be async
    /// <summary>
    /// CSLA calls this for members removed from the list when the parent saves; the row is deleted
    /// by FieldsetMemberId alone.
    /// </summary>
    [DeleteSelfChild]
    private void DataPortal_DeleteSelf(FieldsetEdit parent, [Inject] IFieldsetMemberRepository repository)
#pragma warning restore CSLA0008 // Csla.DeleteSelfChildAttribute methods should not be async
#pragma warning restore CSLA0008 // Csla.DeleteSelfChildAttribute methods should not be async
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      int fieldsetMemberId = ReadProperty(_fieldsetMemberIdProperty);
      repository.Delete(fieldsetMemberId);
      return;
    }

    #endregion
  }
}
