using System;
using Csla;

namespace CalneDor.Core.Settings.PotentialRisks
{
  public partial class PotentialRiskEdit
  {
    #region Business Methods

            [Serializable]
            private class Criteria : CriteriaBase<Criteria>
            {
                public Criteria(int potentialRiskId)
                {
                  PotentialRiskId = potentialRiskId;
                }

                private static readonly PropertyInfo<int> _potentialRiskIdProperty = RegisterProperty<int>(nameof(PotentialRiskId));
                public int PotentialRiskId
                {
                    get { return ReadProperty(_potentialRiskIdProperty); }
                    private set { LoadProperty(_potentialRiskIdProperty, value); }
                }
            }

    #endregion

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
            private static readonly PropertyInfo<PotentialMitigationEdits> _potentialMitigationsProperty = RegisterProperty<PotentialMitigationEdits>(nameof(PotentialMitigations));
        #endregion
  }
}
