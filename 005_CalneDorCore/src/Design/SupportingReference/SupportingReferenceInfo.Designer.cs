using System;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Design.DataAccess;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class SupportingReferenceInfo : ReadOnlyBase<SupportingReferenceInfo>
    {
        #region Properties

        private static readonly PropertyInfo<int> SupportingReferenceIdProperty = RegisterProperty<int>(nameof(SupportingReferenceId));
        /// <summary>
        /// Gets the SupportingReferenceId for this object
        /// </summary>
        /// <value>The SupportingReferenceId for this object</value>
        public int SupportingReferenceId
        {
            get => GetProperty(SupportingReferenceIdProperty);
        }

        private static readonly PropertyInfo<int> DesignVersionIdProperty = RegisterProperty<int>(nameof(DesignVersionId));
        /// <summary>
        /// Gets the DesignVersionId for this object
        /// </summary>
        /// <value>The DesignVersionId for this object</value>
        public int DesignVersionId
        {
            get => GetProperty(DesignVersionIdProperty);
        }

        private static readonly PropertyInfo<string> SupportingReferenceDescriptionProperty = RegisterProperty<string>(nameof(SupportingReferenceDescription));
        /// <summary>
        /// Gets the SupportingReferenceDescription for this object
        /// </summary>
        /// <value>The SupportingReferenceDescription for this object</value>
        public string SupportingReferenceDescription
        {
            get => GetProperty(SupportingReferenceDescriptionProperty);
        }

        private static readonly PropertyInfo<string> SupportingReferenceLinkProperty = RegisterProperty<string>(nameof(SupportingReferenceLink));
        /// <summary>
        /// Gets the SupportingReferenceLink for this object
        /// </summary>
        /// <value>The SupportingReferenceLink for this object</value>
        public string SupportingReferenceLink
        {
            get => GetProperty(SupportingReferenceLinkProperty);
        }
        #endregion

        #region Constructor

        private SupportingReferenceInfo()
        {
            /* Require use of factory methods */
        }
        #endregion

        #region Child Data Access

        [FetchChild]
        private async Task DataPortal_FetchChild(SupportingReferenceDTO data)
        {
            await LoadObjectAsync(data);
        }
        #endregion

        #region Support Methods

        private Task LoadObjectAsync(SupportingReferenceDTO data)
        {
            LoadProperty(SupportingReferenceIdProperty, data.SupportingReferenceId);
            LoadProperty(DesignVersionIdProperty, data.DesignVersionId);
            LoadProperty(SupportingReferenceDescriptionProperty, data.SupportingReferenceDescription);
            LoadProperty(SupportingReferenceLinkProperty, data.SupportingReferenceLink);

            return Task.CompletedTask;
        }

        #endregion

    }
}
