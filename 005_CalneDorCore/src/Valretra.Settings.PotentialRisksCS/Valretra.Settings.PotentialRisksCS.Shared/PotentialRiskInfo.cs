/*
 * Read-only snapshot of one risk that exists only as a list entry. PotentialRiskList hands each
 * repository DTO to the data portal, which calls DataPortal_FetchChild here to copy the ten fields
 * in. There are no public factories and no setters, and the mitigations are not loaded.
 */
using Csla;
using System;
using System.Threading.Tasks;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;

namespace CalneDor.Core.Settings.PotentialRisks
{
  [Serializable]
  public partial class PotentialRiskInfo : ReadOnlyBase<PotentialRiskInfo>
  {
    #region Properties
            /// <summary>
            /// Each getter goes through GetProperty, so any per-property read authorization
            /// registered for the type still applies.
            /// </summary>
            public int PotentialRiskId
{
get { return GetProperty(_potentialRiskIdProperty); }
}
            public string PotentialRiskCode
{
get { return GetProperty(_potentialRiskCodeProperty); }
}
            public string RiskTitle
{
get { return GetProperty(_riskTitleProperty); }
}
            public string RiskDescription
{
get { return GetProperty(_riskDescriptionProperty); }
}
            public bool IsVisible
{
get { return GetProperty(_isVisibleProperty); }
}
            public int Sequence
{
get { return GetProperty(_sequenceProperty); }
}
            public DateTime CreatedAt
{
get { return GetProperty(_createdAtProperty); }
}
            public string CreatedBy
{
get { return GetProperty(_createdByProperty); }
}
            public DateTime UpdatedAt
{
get { return GetProperty(_updatedAtProperty); }
}
            public string UpdatedBy
{
get { return GetProperty(_updatedByProperty); }
}

    
    #endregion

    #region Constructor

    private PotentialRiskInfo()
    { /* Require use of factory methods */ }

    #endregion
    #region Factory Methods

    #endregion

    #region Data Access



    /// <summary>
    /// Because it is marked FetchChild, this runs only inside a parent's data portal call. It
    /// receives the DTO itself rather than a criteria object.
    /// </summary>
    [FetchChild]
    private async Task DataPortal_FetchChild(PotentialRiskDTO data)
    {
      await LoadObjectAsync(data);
    }

    /// <summary>
    /// Sets every value with LoadProperty, which runs no rules, and does its work synchronously
    /// before returning a completed task. A null DTO would fail on the first field read.
    /// </summary>
    private Task LoadObjectAsync(PotentialRiskDTO data)
    {
      LoadProperty(_potentialRiskIdProperty, data.PotentialRiskId);
                              LoadProperty(_potentialRiskCodeProperty, data.PotentialRiskCode);
                                  LoadProperty(_riskTitleProperty, data.RiskTitle);
                                  LoadProperty(_riskDescriptionProperty, data.RiskDescription);
                                  LoadProperty(_isVisibleProperty, data.IsVisible);
                                  LoadProperty(_sequenceProperty, data.Sequence);
                                                      LoadProperty(_createdAtProperty, data.CreatedAt);
                                      LoadProperty(_createdByProperty, data.CreatedBy);
                                      LoadProperty(_updatedAtProperty, data.UpdatedAt);
                                      LoadProperty(_updatedByProperty, data.UpdatedBy);
            
            return Task.CompletedTask;
    }
    #endregion
  }
}
