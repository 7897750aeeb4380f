/*
 * Read-only root summary of one design version: its design, system, coding standard, status and
 * status name, whether code can be generated, its major and minor version numbers, its design name
 * and its creation reason. The factory wraps the id in a private Criteria object, and the data
 * portal passes that object to the fetch. The fetch reads one DesignVersionSummaryDTO from
 * IDesignVersionSummaryRepository and copies its eleven fields into the properties. Getting the
 * object requires the Users role.
 */
using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
  [Serializable]
  public class DesignVersionSummaryInfo : ReadOnlyBase<DesignVersionSummaryInfo>
  {
    /// <summary>
    /// Carries the design version id across the data portal as a CSLA criteria object, whose
    /// registered property is serialized with it.
    /// </summary>
    [Serializable]

    private class Criteria : CriteriaBase<Criteria>
    {

      /// <summary>
      /// Parameterless constructor for the data portal's serializer, which creates the object first
      /// and then restores DesignVersionId.
      /// </summary>
      public Criteria()
      {

      }

      public Criteria(int designVersionId)
      {
        DesignVersionId = designVersionId;
      }

      /// <summary>
      /// The setter is private, so the value is fixed by the constructor and cannot be changed by
      /// callers.
      /// </summary>
      public int DesignVersionId
      {
        get { return ReadProperty(_designVersionIdProperty); }
        private set { LoadProperty(_designVersionIdProperty, value); }
      }
      private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
    }

    #region Properties

    public int DesignVersionId
    {
      get { return GetProperty(_designVersionIdProperty); }
    }

    public int DesignId
    {
      get { return GetProperty(_designIdProperty); }
    }

    public int SystemId
    {
      get { return GetProperty(_systemIdProperty); }
    }

    public int CodingStandardId
    {
      get { return GetProperty(_codingStandardIdProperty); }
    }

    public short DesignVersionStatusId
    {
      get { return GetProperty(_designVersionStatusIdProperty); }
    }

    public string DesignVersionStatusName
    {
      get { return GetProperty(_designVersionStatusNameProperty); }
    }

    /// <summary>
    /// Copied as the repository stores it; nothing here derives it from the status.
    /// </summary>
    public bool CanGenerateCode
    {
      get { return GetProperty(_canGenerateCodeProperty); }
    }

    public int MajorVersion
    {
      get { return GetProperty(_majorVersionProperty); }
    }

    public int MinorVersion
    {
      get { return GetProperty(_minorVersionProperty); }
    }

    public string DesignName
    {
      get { return GetProperty(_designNameProperty); }
    }

    public string CreationReason
    {
      get { return GetProperty(_creationReasonProperty); }
    }
    #endregion


    /// <summary>
    /// Registered metadata for each summary property; the GetProperty calls in the getters check
    /// read authorization through it.
    /// </summary>
    private static readonly PropertyInfo<int> _designVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
    private static readonly PropertyInfo<int> _designIdProperty = RegisterProperty<int>(nameof(DesignId));
    private static readonly PropertyInfo<int> _systemIdProperty = RegisterProperty<int>(nameof(SystemId));
    private static readonly PropertyInfo<int> _codingStandardIdProperty = RegisterProperty<int>(nameof(CodingStandardId));
    private static readonly PropertyInfo<short> _designVersionStatusIdProperty = RegisterProperty<short>(nameof(DesignVersionStatusId));
    private static readonly PropertyInfo<string> _designVersionStatusNameProperty = RegisterProperty<string>(nameof(DesignVersionStatusName));
    private static readonly PropertyInfo<bool> _canGenerateCodeProperty = RegisterProperty<bool>(nameof(CanGenerateCode));
    private static readonly PropertyInfo<int> _majorVersionProperty = RegisterProperty<int>(nameof(MajorVersion));
    private static readonly PropertyInfo<int> _minorVersionProperty = RegisterProperty<int>(nameof(MinorVersion));
    private static readonly PropertyInfo<string> _designNameProperty = RegisterProperty<string>(nameof(DesignName));
    private static readonly PropertyInfo<string> _creationReasonProperty = RegisterProperty<string>(nameof(CreationReason));

    #region Factory Methods

    /// <summary>
    /// Wraps the id in Criteria and runs a root fetch; the authorization rule below is checked
    /// before the fetch runs.
    /// </summary>
    public static async Task<DesignVersionSummaryInfo> GetDesignVersionSummaryInfoAsync(int designVersionId)
    {
      return await DataPortal.FetchAsync<DesignVersionSummaryInfo>(new Criteria(designVersionId));
    }

    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Only callers in the Users role may get this object.
      Csla.Rules.BusinessRules.AddRule(typeof(DesignVersionSummaryInfo), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
    }

    private DesignVersionSummaryInfo()
    {
      /* require use of factory methods */
    }
    #endregion
    #region Data Access

    [Fetch]
    private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] IDesignVersionSummaryRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException(nameof(repository));
      }

      // Passes only the id from the criteria to the repository; the returned DTO is copied without
      // checks, so a null result fails at the first field read.
      var data = await repository.FetchAsync(criteria.DesignVersionId);
      await LoadObjectAsync(data);
    }

    /// <summary>
    /// Copies all eleven DTO fields with LoadProperty; the object has no setters, so these are the
    /// only values it ever holds, and the task returned is already complete.
    /// </summary>
    private Task LoadObjectAsync(DesignVersionSummaryDTO data)
    {
            LoadProperty(_designVersionIdProperty, data.DesignVersionId);         
            LoadProperty(_designIdProperty, data.DesignId);         
            LoadProperty(_systemIdProperty, data.SystemId);         
            LoadProperty(_codingStandardIdProperty, data.CodingStandardId);         
            LoadProperty(_designVersionStatusIdProperty, data.DesignVersionStatusId);         
            LoadProperty(_designVersionStatusNameProperty, data.DesignVersionStatusName);         
            LoadProperty(_canGenerateCodeProperty, data.CanGenerateCode);         
            LoadProperty(_majorVersionProperty, data.MajorVersion);         
            LoadProperty(_minorVersionProperty, data.MinorVersion);         
            LoadProperty(_designNameProperty, data.DesignName);         
            LoadProperty(_creationReasonProperty, data.CreationReason);     
      return Task.CompletedTask;
    }
    #endregion
  }
}
