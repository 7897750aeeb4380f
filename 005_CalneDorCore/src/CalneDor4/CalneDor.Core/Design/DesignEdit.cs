/*
 * Editable design record that runs the create, fetch, save and delete of a design and its tag
 * children through the CSLA data portal and an injected IDesignRepository. Creation runs locally:
 * it stamps user and time and keeps an optional source design version id. The first save inserts
 * the design row and then creates its first design version inside the same transaction scope,
 * either cloned from that source or empty. Later saves update the row only when its own fields
 * changed. Every save then passes on to the tag children, and all four portal actions require the
 * Users role.
 */
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using CalneDor.Core.Design.DataAccess;
using System;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.Threading.Tasks;
using System.Transactions;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Design
{
  [Serializable]
	public class DesignEdit : BusinessBase<DesignEdit>
	{
		#region PropertyInfo Declaration

		private static readonly PropertyInfo<int> _designIdProperty = RegisterProperty<int>(nameof(DesignId));
		private static readonly PropertyInfo<string> _designNameProperty = RegisterProperty<string>(nameof(DesignName));
		private static readonly PropertyInfo<int> _systemIdProperty = RegisterProperty<int>(nameof(SystemId));
		private static readonly PropertyInfo<int> _sourceDesignVersionIdProperty = RegisterProperty<int>(nameof(SourceDesignVersionId));
		private static readonly PropertyInfo<int> _latestDesignVersionIdProperty = RegisterProperty<int>(nameof(LatestDesignVersionId));
		private static readonly PropertyInfo<System.DateTime> _createdAtProperty = RegisterProperty<System.DateTime>(nameof(CreatedAt));
		private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
		private static readonly PropertyInfo<System.DateTime> _updatedAtProperty = RegisterProperty<System.DateTime>(nameof(UpdatedAt));
		private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));

		#endregion

		#region Property Getters
		/// <summary>
		/// Stays zero after creation until an insert returns the repository's id, which
		/// LoadObjectChanges copies back.
		/// </summary>
		public int DesignId => GetProperty(_designIdProperty);

    [Required]
		[MaxLength(100)]
    [CharacterSet("LatinFreeText")]
		public string DesignName
		{
			get => GetProperty(_designNameProperty);
			set => SetProperty(_designNameProperty, value);
		}

    public int SystemId
    {
      get => GetProperty(_systemIdProperty);
      set => SetProperty(_systemIdProperty, value);
    }

    /// <summary>
    /// Set only at creation from the criteria and never from the DTO, so a fetched object reads 0.
    /// On insert, a non-zero value means that version is cloned.
    /// </summary>
    public int SourceDesignVersionId => GetProperty(_sourceDesignVersionIdProperty);

    public int LatestDesignVersionId => GetProperty(_latestDesignVersionIdProperty);

    [Required]
		public System.DateTime CreatedAt => GetProperty(_createdAtProperty);

    [Required]
		public string CreatedBy
		{
			get => GetProperty(_createdByProperty);
      set => SetProperty(_createdByProperty, value);
		}

    [Required]
    public System.DateTime UpdatedAt => GetProperty(_updatedAtProperty);

    [Required]
		public string UpdatedBy
		{
			get => GetProperty(_updatedByProperty);
      set => SetProperty(_updatedByProperty, value);
		}

    #endregion

    #region Child Properties

    private static readonly PropertyInfo<DesignTagEdits> _designTagsProperty = RegisterProperty<DesignTagEdits>(nameof(DesignTags));
    /// <summary>
    /// Read with ReadProperty, so no read authorization applies. The list is created empty on
    /// create and fetched by DesignId on fetch.
    /// </summary>
    public DesignTagEdits DesignTags => ReadProperty(_designTagsProperty);

    #endregion

    #region Constructors
    private DesignEdit()
		{
      
    }
		#endregion
	
		#region Factory Methods

    public static async Task<DesignEdit> NewDesignEditAsync()
    {
      // Zero is the no-source marker: InsertDesignVersionAsync then makes an empty first version
      // instead of a clone.
      return await DataPortal.CreateAsync<DesignEdit>(new CreationCriteria(0));
    }

    public static async Task<DesignEdit> NewDesignEditAsync(int sourceDesignVersionId)
    {
      // For example, 42 travels in CreationCriteria into SourceDesignVersionId, and the first save
      // clones version 42 as a major version.
      return await DataPortal.CreateAsync<DesignEdit>(new CreationCriteria(sourceDesignVersionId));
    }
    public static async Task<DesignEdit> GetDesignEditAsync(int designId)
		{
			return await DataPortal.FetchAsync<DesignEdit>(new Criteria(designId));
		}

    public static async Task DeleteDesignEditAsync(int designId)
    {
      await DataPortal.DeleteAsync<DesignEdit>(new Criteria(designId));
    }

    #endregion

    #region Pseudo Events
    protected override void AddBusinessRules()
    {
      // The base implementation registers data-annotation attributes such as Required and
      // MaxLength as rules; without this call those checks would not run.
      base.AddBusinessRules();
    }
    #endregion

    #region Object Authorization

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Each of the four object actions is granted to the Users role alone.
      BusinessRules.AddRule(typeof(DesignEdit),
        new IsInRole(AuthorizationActions.GetObject, "Users"));
      BusinessRules.AddRule(typeof(DesignEdit),
        new IsInRole(AuthorizationActions.EditObject, "Users"));
      BusinessRules.AddRule(typeof(DesignEdit),
        new IsInRole(AuthorizationActions.DeleteObject, "Users"));
      BusinessRules.AddRule(typeof(DesignEdit),
        new IsInRole(AuthorizationActions.CreateObject, "Users"));
    }

    #endregion

    #region CSLA Server-side code

    [Create]
    [RunLocal]
    private Task DataPortal_Create(CreationCriteria criteria, [Inject] IDesignRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      using (BypassPropertyChecks)
			{
        // With no signed-in identity the name is null, which leaves the Required rules on
        // CreatedBy and UpdatedBy broken after CheckRules below.
        LoadProperty(_createdByProperty, ApplicationContext.User?.Identity?.Name);
        LoadProperty(_updatedByProperty, ApplicationContext.User?.Identity?.Name);
        LoadProperty(_createdAtProperty, DateTime.Now);
        LoadProperty(_updatedAtProperty, DateTime.Now);
        LoadProperty(_designTagsProperty, DataPortal.CreateChild<DesignTagEdits>());
        LoadProperty(_sourceDesignVersionIdProperty, criteria.SourceDesignVersionId);
      }


      // Rules run after the loads so that IsValid reflects the new defaults; for instance, an
      // empty DesignName fails Required.
      BusinessRules.CheckRules();

      return Task.CompletedTask;
    }

    [Fetch]
    private async Task DataPortal_Fetch(Criteria criteria, [Inject] IDesignRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      var data = await repository.FetchAsync(criteria.DesignId);
      await LoadObjectAsync(data);
    }

    [Insert]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_Insert([Inject] IDesignRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      var data = LoadDTO();

      // Save obtained updates
      data = await repository.InsertAsync(data);

      // Copies back the assigned DesignId and the stored timestamps before the version step, which
      // reads data.DesignId from this same DTO.
      LoadObjectChanges(data);

      // Writes the new version id into data.LatestDesignVersionId, which the next call copies onto
      // this object.
      await InsertDesignVersionAsync(data);

      LoadLatestVersionChanges(data);

      // Children are saved last, after the design row and its version exist, with this object
      // passed as their parent.
      FieldManager.UpdateChildren(this);
    }

    [Update]
    [Transactional(TransactionalTypes.TransactionScope, TransactionIsolationLevel.ReadCommitted, TransactionScopeAsyncFlowOption.Enabled)]
    private async Task DataPortal_Update([Inject] IDesignRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      // IsSelfDirty ignores children, so a change only to the tags skips the row update but still
      // reaches UpdateChildren below. No new version is made on update.
      if (IsSelfDirty)
      {
        var data = LoadDTO();
        // Save obtained updates
        data = await repository.UpdateAsync(data);
        LoadObjectChanges(data);
      }

      FieldManager.UpdateChildren(this);
    }


    [Delete]
    private async Task DataPortal_Delete(Criteria criteria, [Inject] IDesignRepository repository)
    {
      if (repository == null)
        throw new ArgumentNullException(nameof(repository));

      // Only the design id is passed on; what becomes of its tags and versions is left to the
      // repository.
      await repository.DeleteAsync(criteria.DesignId);
    }
    #endregion

    #region Data Access Helpers

    private async Task LoadObjectAsync(DesignDTO data)
    {
      
      using (BypassPropertyChecks)
			{
				LoadProperty(_designIdProperty, data.DesignId);
				LoadProperty(_designNameProperty, data.DesignName);
				LoadProperty(_systemIdProperty, data.SystemId);
				LoadProperty(_latestDesignVersionIdProperty, data.LatestDesignVersionId);
				LoadProperty(_createdAtProperty, data.CreatedAt);
				LoadProperty(_createdByProperty, data.CreatedBy);
				LoadProperty(_updatedAtProperty, data.UpdatedAt);
				LoadProperty(_updatedByProperty, data.UpdatedBy);

				// The tags are fetched in the same block, with the design id as the child
				// criteria.
				LoadProperty(_designTagsProperty, await DataPortal.FetchChildAsync<DesignTagEdits>(data.DesignId));
			}

      BusinessRules.CheckRules();
    }

    private DesignDTO LoadDTO()
    {
      return new DesignDTO
      {
        DesignId = ReadProperty(_designIdProperty),
        DesignName = ReadProperty(_designNameProperty),
        SystemId = ReadProperty(_systemIdProperty),
        LatestDesignVersionId = ReadProperty(_latestDesignVersionIdProperty),
        CreatedAt = ReadProperty(_createdAtProperty),
        CreatedBy = ReadProperty(_createdByProperty),
        UpdatedAt = ReadProperty(_updatedAtProperty),
        UpdatedBy = ReadProperty(_updatedByProperty),
      };
    }

    private async Task InsertDesignVersionAsync(DesignDTO data)
    {
      int sourceDesignVersionId = ReadProperty(_sourceDesignVersionIdProperty);

      // Zero selects the empty version. Any other value, negative included, is treated as a source
      // id to clone.
      if (sourceDesignVersionId != 0)
      {
        await CreateClonedDesignVersionAsync(data, sourceDesignVersionId);
      }
      else
      {
        await CreateEmptyDesignVersionAsync(data);
      }
    }

    private async Task CreateClonedDesignVersionAsync(DesignDTO data, int sourceDesignVersionId)
    {
      // The new version is cloned from the source with reason "Created" and a major increment. The
      // returned id becomes the design's latest version.
      var parameters = new DesignVersionCreationParameters(data.DesignId, 
                                                           sourceDesignVersionId)
      {
        CreationReason = "Created",
        VersionIncrementType = VersionIncrementTypes.Major
      };

      data.LatestDesignVersionId = await DesignVersionCreator.CreateAsync(parameters);
    }

    private async Task CreateEmptyDesignVersionAsync(DesignDTO data)
    {
      // Without a source, an empty version with reason "Created" is made for the new design id.
      data.LatestDesignVersionId = await EmptyDesignVersionCreator.CreateAsync(data.DesignId, 
                                                                                    "Created");
    }

    /// <summary>
    /// Copies back only the id and both timestamps from the repository's result; the name, system
    /// and user fields keep the values that were sent.
    /// </summary>
    private void LoadObjectChanges(DesignDTO data)
    {
      
      using (BypassPropertyChecks)
      {
        LoadProperty(_designIdProperty, data.DesignId);
        LoadProperty(_createdAtProperty, data.CreatedAt);
        LoadProperty(_updatedAtProperty, data.UpdatedAt);
      }
    }

    /// <summary>
    /// Also reapplies the timestamps from the same DTO, so they match what LoadObjectChanges loaded
    /// unless the version step changed them.
    /// </summary>
    private void LoadLatestVersionChanges(DesignDTO data)
    {
      
      using (BypassPropertyChecks)
			{
				LoadProperty(_latestDesignVersionIdProperty, data.LatestDesignVersionId);
				LoadProperty(_createdAtProperty, data.CreatedAt);
				LoadProperty(_updatedAtProperty, data.UpdatedAt);
			}
    }
    #endregion

    #region Criteria

    /// <summary>
    /// Carries the optional source version id to DataPortal_Create. The private setter leaves the
    /// constructor as the only way to set it.
    /// </summary>
    [Serializable]
    private class CreationCriteria : CriteriaBase<CreationCriteria>
    {
      #region PropertyInfo Declaration

      private static readonly PropertyInfo<int> _sourceDesignVersionIdProperty = RegisterProperty<int>(nameof(SourceDesignVersionId));

      #endregion
      #region Public Properties

      public int SourceDesignVersionId
      {
        get => ReadProperty(_sourceDesignVersionIdProperty);
        private set => LoadProperty(_sourceDesignVersionIdProperty, value);
      }

      #endregion

      #region Constructors
      public CreationCriteria(int sourceDesignVersionId)
      {
        SourceDesignVersionId = sourceDesignVersionId;
      }
      #endregion
    }

    [Serializable]
    private class Criteria : CriteriaBase<Criteria>
		{
			#region PropertyInfo Declaration

			private static readonly PropertyInfo<int> _designIdProperty = RegisterProperty<int>(nameof(DesignId));

			#endregion

			#region Public Properties

			public int DesignId
			{
				get => ReadProperty(_designIdProperty);
				private set => LoadProperty(_designIdProperty, value);
			}

			#endregion

			#region Constructors

			public Criteria(int designId)
			{
				DesignId = designId;
			}

			#endregion
		}
    #endregion
  }
}
