using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class DesignVersionStatusUpdater : CommandBase<DesignVersionStatusUpdater>
  {
    #region Properties

    public int DesignVersionId
    {
      get { return ReadProperty(_designVersionIdProperty); }
      set { LoadProperty(_designVersionIdProperty, value); }
    }

    public short DesignVersionStatusId
    {
      get { return ReadProperty(_designVersionStatusIdProperty); }
      set { LoadProperty(_designVersionStatusIdProperty, value); }
    }

    public string ExecutedBy
    {
      get { return ReadProperty(_executedByProperty); }
      set { LoadProperty(_executedByProperty, value); }
    }

    public bool Success
    {
      get { return ReadProperty(_successProperty); }
      private set { LoadProperty(_successProperty, value); }
    }
    #endregion

    private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(c => c.DesignVersionId);
    private static readonly PropertyInfo<short> _designVersionStatusIdProperty = RegisterProperty<short>(c => c.DesignVersionStatusId);
    private static readonly PropertyInfo<string> _executedByProperty = RegisterProperty<string>(c => c.ExecutedBy);
    private static readonly PropertyInfo<bool> _successProperty = RegisterProperty<bool>(c => c.Success);

    #region Factory Methods

    public static async Task<bool> UpdateStatusAsync(int designVersionId, short designVersionStatusId)
    {
      var command = await DataPortal.CreateAsync<DesignVersionStatusUpdater>(designVersionId, designVersionStatusId);
      var result = await DataPortal.ExecuteAsync(command);
      return result.Success;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      Csla.Rules.BusinessRules.AddRule(typeof(DesignVersionStatusUpdater), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
    }
    #endregion
    #region Data Access

    [Create]
    [RunLocal]
    private void DataPortal_Create(
      int designVersionId,
      short designVersionStatusId)
    {
      DesignVersionId = designVersionId;
      DesignVersionStatusId = designVersionStatusId;
      ExecutedBy = ApplicationContext.User?.Identity?.Name;
    }

#if !SILVERLIGHT && !NETFX_CORE
    [Execute]
    protected async Task DataPortal_ExecuteAsync([Inject] IDesignVersionStatusUpdaterRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      ExecutedBy = ApplicationContext.User?.Identity?.Name;

      var dto = new DesignVersionStatusUpdaterDTO();
      dto.DesignVersionId = DesignVersionId;
      dto.DesignVersionStatusId = DesignVersionStatusId;
      dto.UpdatedBy = ExecutedBy;
      dto.UpdatedAt = DateTime.Now;
      dto = await repository.UpdateStatusAsync(dto);
      Success = dto.Success;
    }
#endif

    #endregion
  }
}
