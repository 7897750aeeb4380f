using CalneDor.Core.Systems.DataAccess;
using System;
using Csla;

namespace CalneDor.Core.Systems
{    
    /// <summary>
    /// System info entity read only business class that extends CSLA ReadOnlyBase
    /// </summary>
    public partial class SystemInfo // Properties
    {
		#region Properties

        /// <summary>
        /// System info entity system identifier property definition
        /// </summary>
        /// Comment: System identifier
        private static readonly PropertyInfo<Int32> _systemIdProperty = RegisterProperty<Int32>(nameof(SystemId));

        /// <summary>
        /// Gets the system info entity system identifier property value
        /// </summary>
        /// Comment: System identifier
        public Int32 SystemId => GetProperty(_systemIdProperty);

        /// <summary>
        /// System info entity system name property definition
        /// </summary>
        /// Comment: Software system name
        private static readonly PropertyInfo<String> _systemNameProperty = RegisterProperty<String>(nameof(SystemName));

        /// <summary>
        /// Gets the system info entity system name property value
        /// </summary>
        /// Comment: Software system name
        public String SystemName => GetProperty(_systemNameProperty);

        /// <summary>
        /// System info entity created at property definition
        /// </summary>
        /// Comment: Created timestamp
        private static readonly PropertyInfo<DateTime> _createdAtProperty = RegisterProperty<DateTime>(nameof(CreatedAt));

        /// <summary>
        /// Gets the system info entity created at property value
        /// </summary>
        /// Comment: Created timestamp
        public DateTime CreatedAt => GetProperty(_createdAtProperty);

        /// <summary>
        /// System info entity created by property definition
        /// </summary>
        /// Comment: Created by user
        private static readonly PropertyInfo<String> _createdByProperty = RegisterProperty<String>(nameof(CreatedBy));

        /// <summary>
        /// Gets the system info entity created by property value
        /// </summary>
        /// Comment: Created by user
        public String CreatedBy => GetProperty(_createdByProperty);

        /// <summary>
        /// System info entity updated at property definition
        /// </summary>
        /// Comment: Updated timestamp
        private static readonly PropertyInfo<DateTime> _updatedAtProperty = RegisterProperty<DateTime>(nameof(UpdatedAt));

        /// <summary>
        /// Gets the system info entity updated at property value
        /// </summary>
        /// Comment: Updated timestamp
        public DateTime UpdatedAt => GetProperty(_updatedAtProperty);

        /// <summary>
        /// System info entity updated by property definition
        /// </summary>
        /// Comment: Updated by user
        private static readonly PropertyInfo<String> _updatedByProperty = RegisterProperty<String>(nameof(UpdatedBy));

        /// <summary>
        /// Gets the system info entity updated by property value
        /// </summary>
        /// Comment: Updated by user
        public String UpdatedBy => GetProperty(_updatedByProperty);

		#endregion
    }
}
