using CalneDor.Core.Systems.DataAccess;
using CalneDor.Validation.Core;
using System;
using System.ComponentModel.DataAnnotations;
using Csla;

namespace CalneDor.Core.Systems
{
    /// <summary>
    /// System edit entity business class that extends CSLA BusinessBase
    /// </summary>
    public partial class SystemEdit // Properties
    {
		#region Properties

        /// <summary>
        /// System edit entity system identifier property definition
        /// </summary>
        /// Comment: System identifier
        private static readonly PropertyInfo<Int32> _systemIdProperty = RegisterProperty<Int32>(nameof(SystemId));

        /// <summary>
        /// Gets the system edit entity system identifier property value
        /// </summary>
        /// Comment: System identifier
        public Int32 SystemId => GetProperty(_systemIdProperty);

        /// <summary>
        /// System edit entity system name property definition
        /// </summary>
        /// Comment: Software system name
        private static readonly PropertyInfo<String> _systemNameProperty = RegisterProperty<String>(nameof(SystemName));

        /// <summary>
        /// Gets or sets the system edit entity system name property value
        /// </summary>
        /// Comment: Software system name
        [Required]
        [MaxLength(100)]
        [CharacterSet("LatinAlphanumeric")]
        public String SystemName
        {
            get => GetProperty(_systemNameProperty);
            set => SetProperty(_systemNameProperty, value);
        }

        /// <summary>
        /// System edit entity coding standard identifier property definition
        /// </summary>
        /// Comment: Coding standard identifier
        private static readonly PropertyInfo<Int32> _codingStandardIdProperty = RegisterProperty<Int32>(nameof(CodingStandardId));

        /// <summary>
        /// Gets or sets the system edit entity coding standard identifier property value
        /// </summary>
        /// Comment: Coding standard identifier
        [Required]
        public Int32 CodingStandardId
        {
            get => GetProperty(_codingStandardIdProperty);
            set => SetProperty(_codingStandardIdProperty, value);
        }

        /// <summary>
        /// System edit entity created at property definition
        /// </summary>
        /// Comment: Created timestamp
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));

        /// <summary>
        /// Gets the system edit entity created at property value
        /// </summary>
        /// Comment: Created timestamp
        [Required]
        public DateTime CreatedAt => GetProperty(_createdAtProperty);

        /// <summary>
        /// System edit entity created by property definition
        /// </summary>
        /// Comment: Created by user
        private static readonly PropertyInfo<String> _createdByProperty = RegisterProperty<String>(nameof(CreatedBy));

        /// <summary>
        /// Gets or sets the system edit entity created by property value
        /// </summary>
        /// Comment: Created by user
        [Required]
        public String CreatedBy
        {
            get => GetProperty(_createdByProperty);
            set => SetProperty(_createdByProperty, value);
        }

        /// <summary>
        /// System edit entity updated at property definition
        /// </summary>
        /// Comment: Updated timestamp
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));

        /// <summary>
        /// Gets the system edit entity updated at property value
        /// </summary>
        /// Comment: Updated timestamp
        [Required]
        public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

        /// <summary>
        /// System edit entity updated by property definition
        /// </summary>
        /// Comment: Updated by user
        private static readonly PropertyInfo<String> _updatedByProperty = RegisterProperty<String>(nameof(UpdatedBy));

        /// <summary>
        /// Gets or sets the system edit entity updated by property value
        /// </summary>
        /// Comment: Updated by user
        [Required]
        public String UpdatedBy
        {
            get => GetProperty(_updatedByProperty);
            set => SetProperty(_updatedByProperty, value);
        }

		#endregion
    }
}
