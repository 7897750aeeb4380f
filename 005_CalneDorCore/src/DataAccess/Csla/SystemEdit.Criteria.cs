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
    public partial class SystemEdit // Criteria
    {
        #region Criteria
		
		/// <summary>
        /// Criteria class of system to abstract configuration criteria of system edit entity business class
        /// </summary>
        /// The criteria class to pass the criteria configuration to CSLA data portal
        [Serializable]
        private class Criteria : CriteriaBase<Criteria>
        {
            #region Properties

            /// <summary>
            /// Criteria system edit entity system identifier property definition
            /// </summary>
            /// Comment: System identifier
			private static readonly PropertyInfo<int> _systemIdProperty = RegisterProperty<int>(nameof(SystemId));

            /// <summary>
            /// Gets the system edit entity criteria system identifier property value
            /// </summary>
            /// Comment: System identifier
            public int SystemId
            {
                get => this.ReadProperty(_systemIdProperty);
                private set => this.LoadProperty(_systemIdProperty, value);
            }
		
            #endregion
            #region Constructors
			
			/// <summary>
            /// Initializes an instance of the class
            /// </summary>
            /// <param name="systemId">System access identifier</param>
            public Criteria(int systemId)
            {
            this.SystemId = systemId;
            }
			
			#endregion
        }
		
		#endregion
    }
}
