/*
 * Carries the inputs for cloning a design version: the design, the version to copy from, a reason,
 * and whether the new number raises the major or the minor part. It is passed to
 * DesignVersionCreator.CreateAsync, whose execution reads these values to build the clone request.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Csla;
using CalneDor.Validation.Core;

namespace CalneDor.Core.Design
{
    [Serializable]
    public class DesignVersionCreationParameters : CriteriaBase<DesignVersionCreationParameters>
    {
        internal DesignVersionCreationParameters()
        { /* Require use of factory methods */ }


        /// <summary>
        /// Example: new DesignVersionCreationParameters(7, 12) targets design 7, copies version 12
        /// and defaults to a Minor increment; CreationReason stays null until it is set.
        /// </summary>
        public DesignVersionCreationParameters(int designId, int sourceDesignVersionId)
        {
            LoadProperty(_designIdProperty, designId);
            LoadProperty(_sourceDesignVersionIdProperty, sourceDesignVersionId);
            LoadProperty(_versionIncrementTypeProperty, VersionIncrementTypes.Minor);
        }

        private static readonly PropertyInfo<int> _designIdProperty = RegisterProperty<int>(c => c.DesignId);
        public int DesignId
        {
            get { return ReadProperty(_designIdProperty); }
            private set { LoadProperty(_designIdProperty, value); }
        }

        private static readonly PropertyInfo<int> _sourceDesignVersionIdProperty = RegisterProperty<int>(c => c.SourceDesignVersionId);
        public int SourceDesignVersionId
        {
            get { return ReadProperty(_sourceDesignVersionIdProperty); }
            private set { LoadProperty(_sourceDesignVersionIdProperty, value); }
        }

        /// <summary>
        /// The attributes declare the value as required, at most 150 characters and limited to the
        /// named character set. The setter uses LoadProperty, so assigning a value runs no rule
        /// here.
        /// </summary>
        private static readonly PropertyInfo<string> _creationReasonProperty = RegisterProperty<string>(c => c.CreationReason);
        [Required]
        [MaxLength(150)]
        [CharacterSet("LatinFreeText")]
        public string CreationReason
        {
            get { return ReadProperty(_creationReasonProperty); }
            set { LoadProperty(_creationReasonProperty, value); }
        }

        private static readonly PropertyInfo<VersionIncrementTypes> _versionIncrementTypeProperty = RegisterProperty<VersionIncrementTypes>(c => c.VersionIncrementType);
        public VersionIncrementTypes VersionIncrementType
        {
            get { return ReadProperty(_versionIncrementTypeProperty); }
            set { LoadProperty(_versionIncrementTypeProperty, value); }
        }
    }
}
