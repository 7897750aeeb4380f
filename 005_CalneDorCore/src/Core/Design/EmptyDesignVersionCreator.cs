using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class EmptyDesignVersionCreator : CommandBase<EmptyDesignVersionCreator>
  {
    #region Properties

    public int DesignId
    {
      get { return ReadProperty(_designId); }
      set { LoadProperty(_designId, value); }
    }

    public string CreationReason
    {
      get { return ReadProperty(_creationReasonProperty); }
      set { LoadProperty(_creationReasonProperty, value); }
    }

    public string ExecutedBy
    {
      get { return ReadProperty(_executedByProperty); }
      set { LoadProperty(_executedByProperty, value); }
    }
    public int CreatedDesignVersionId
    {
      get { return ReadProperty(_createdDesignVersionIdProperty); }
      set { LoadProperty(_createdDesignVersionIdProperty, value); }
    }

    public bool Success
    {
      get { return ReadProperty(_successProperty); }
      private set { LoadProperty(_successProperty, value); }
    }
    #endregion

    private static readonly PropertyInfo<int> _designId = RegisterProperty<int>(c => c.DesignId);
    private static readonly PropertyInfo<string> _creationReasonProperty = RegisterProperty<string>(c => c.CreationReason);
    private static readonly PropertyInfo<int> _createdDesignVersionIdProperty = RegisterProperty<int>(c => c.CreatedDesignVersionId);
    private static readonly PropertyInfo<string> _executedByProperty = RegisterProperty<string>(c => c.ExecutedBy);
    private static readonly PropertyInfo<bool> _successProperty = RegisterProperty<bool>(c => c.Success);

    #region Factory Methods

    private EmptyDesignVersionCreator()
    {
      /* require use of factory methods */
    }

    public static async Task<int> CreateAsync(int designId, string creationReason)
    {
      var command = await DataPortal.CreateAsync<EmptyDesignVersionCreator>(designId, creationReason);
      var result = await DataPortal.ExecuteAsync(command);
      return result.CreatedDesignVersionId;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      Csla.Rules.BusinessRules.AddRule(typeof(EmptyDesignVersionCreator), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
    }
    #endregion
    #region Data Access

    [Create]
    [RunLocal]
    private void DataPortal_Create(
      int designId,
      string creationReason)
    {
      DesignId = designId;
      CreationReason = creationReason;
      ExecutedBy = ApplicationContext.User?.Identity?.Name;
    }

#if !SILVERLIGHT && !NETFX_CORE
    [Execute]
    protected async Task DataPortal_ExecuteAsync([Inject] IDesignVersionCreatorRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      ExecutedBy = ApplicationContext.User?.Identity?.Name;

      var dto = new EmptyDesignVersionCreationDTO();
      dto.DesignId = DesignId;
      dto.CreationReason = CreationReason;
      dto.MajorVersion = 1;
      dto.MinorVersion = 0;
      dto.CreatedBy = ExecutedBy;
      dto = await repository.CreateEmptyAsync(dto);
      Success = dto.Success;
      CreatedDesignVersionId = dto.CreatedDesignVersionId;
    }
#endif

    #endregion
  }
}
