/*
 * Defines a read-only CSLA snapshot of one risk declaration, filled only as a child of
 * RiskDeclarationList from a RiskDeclarationDTO that the list's fetch already holds. It has no
 * factory method and no business rules of its own, and the data portal calls
 * DataPortal_FetchChild, which copies every DTO field through LoadObjectAsync.
 */
using CalneDor.Core.Design.DataAccess;
using Csla;
using Csla.Rules;
using Csla.Rules.CommonRules;
using System;
using System.Threading.Tasks;

namespace CalneDor.Core.Design
{
    /// <summary>
    /// Exposes the same ten fields as RiskDeclarationEdit, all of them with getters only.
    /// </summary>
    [Serializable]
    public class RiskDeclarationInfo : ReadOnlyBase<RiskDeclarationInfo>
    {
        #region Properties

        private static readonly PropertyInfo<int> RiskDeclarationIdProperty = RegisterProperty<int>(nameof(RiskDeclarationId));
        public int RiskDeclarationId
        {
            get { return GetProperty(RiskDeclarationIdProperty); }
        }

        private static readonly PropertyInfo<int> DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        public int DesignVersionId
        {
            get { return GetProperty(DesignVersionIdProperty); }
        }

        private static readonly PropertyInfo<string?> RiskTitleProperty = RegisterProperty<string?>(nameof(RiskTitle));
        public string? RiskTitle
        {
            get { return GetProperty(RiskTitleProperty); }
        }

        private static readonly PropertyInfo<string?> RiskDescriptionProperty = RegisterProperty<string?>(nameof(RiskDescription));
        public string? RiskDescription
        {
            get { return GetProperty(RiskDescriptionProperty); }
        }

        private static readonly PropertyInfo<string?> MitigationDescriptionProperty = RegisterProperty<string?>(nameof(MitigationDescription));
        public string? MitigationDescription
        {
            get { return GetProperty(MitigationDescriptionProperty); }
        }

        private static readonly PropertyInfo<int> SequenceProperty = RegisterProperty<int>(nameof(Sequence));
        public int Sequence
        {
            get { return GetProperty(SequenceProperty); }
        }

        private static readonly PropertyInfo<DateTime> CreatedAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));
        public DateTime CreatedAt
        {
            get { return GetProperty(CreatedAtProperty); }
        }

        private static readonly PropertyInfo<string?> CreatedByProperty = RegisterProperty<string?>(nameof(CreatedBy));
        public string? CreatedBy
        {
            get { return GetProperty(CreatedByProperty); }
        }

        private static readonly PropertyInfo<DateTime> UpdatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));
        public DateTime UpdatedAt
        {
            get { return GetProperty(UpdatedAtProperty); }
        }

        private static readonly PropertyInfo<string?> UpdatedByProperty = RegisterProperty<string?>(nameof(UpdatedBy));
        public string? UpdatedBy
        {
            get { return GetProperty(UpdatedByProperty); }
        }

        #endregion

        #region Factory Methods

        /// <summary>
        /// Private so that the data portal's child fetch is the only way to build an instance.
        /// </summary>
        private RiskDeclarationInfo()
        {
            /* Require use of factory methods */
        }

        /// <summary>
        /// Invoked by DataPortal.FetchChildAsync with the DTO as the criteria, and no repository is
        /// touched here.
        /// </summary>
        [FetchChild]
        private async Task DataPortal_FetchChild(RiskDeclarationDTO data)
        {
            await LoadObjectAsync(data);
        }

        /// <summary>
        /// LoadProperty writes the fields directly, which is the only way to set them because the
        /// properties have no setters, and no rules run afterwards.
        /// </summary>
        private Task LoadObjectAsync(RiskDeclarationDTO data)
        {
            LoadProperty(RiskDeclarationIdProperty, data.RiskDeclarationId);
            LoadProperty(DesignVersionIdProperty, data.DesignVersionId);
            LoadProperty(RiskTitleProperty, data.RiskTitle);
            LoadProperty(RiskDescriptionProperty, data.RiskDescription);
            LoadProperty(MitigationDescriptionProperty, data.MitigationDescription);
            LoadProperty(SequenceProperty, data.Sequence);
            LoadProperty(CreatedAtProperty, data.CreatedAt);
            LoadProperty(CreatedByProperty, data.CreatedBy);
            LoadProperty(UpdatedAtProperty, data.UpdatedAt);
            LoadProperty(UpdatedByProperty, data.UpdatedBy);

            return Task.CompletedTask;
        }

        #endregion
    }
}
