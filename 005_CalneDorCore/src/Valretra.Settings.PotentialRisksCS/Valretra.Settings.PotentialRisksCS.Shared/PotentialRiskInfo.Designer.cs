using System;
using Csla;
using CalneDor.Core.Settings.PotentialRisks.DataAccess;

namespace CalneDor.Core.Settings.PotentialRisks
{
  public partial class PotentialRiskInfo
  {
    #region Property Definitions

    private static readonly PropertyInfo<int> _potentialRiskIdProperty = RegisterProperty<int>(nameof(PotentialRiskId));
            private static readonly PropertyInfo<string> _potentialRiskCodeProperty = RegisterProperty<string>(nameof(PotentialRiskCode));
            private static readonly PropertyInfo<string> _riskTitleProperty = RegisterProperty<string>(nameof(RiskTitle));
            private static readonly PropertyInfo<string> _riskDescriptionProperty = RegisterProperty<string>(nameof(RiskDescription));
            private static readonly PropertyInfo<bool> _isVisibleProperty = RegisterProperty<bool>(nameof(IsVisible));
            private static readonly PropertyInfo<int> _sequenceProperty = RegisterProperty<int>(nameof(Sequence));
            private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
            private static readonly PropertyInfo<string> _createdByProperty = RegisterProperty<string>(nameof(CreatedBy));
            private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
            private static readonly PropertyInfo<string> _updatedByProperty = RegisterProperty<string>(nameof(UpdatedBy));
        #endregion
  }
}
