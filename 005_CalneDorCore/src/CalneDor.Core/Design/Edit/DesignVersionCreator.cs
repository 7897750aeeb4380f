/*
 * Creates a new version of a design by cloning an existing one, as a CSLA command run through the
 * data portal. CreateAsync first creates the command locally, capturing the parameters and the
 * current user's name, and then executes it. Execution builds a DesignVersionCreationDTO, works
 * out the next major and minor numbers from the design's existing versions, and asks the injected
 * repository to perform the clone. The caller receives only the new version's id; Success is
 * stored on the command but not returned.
 */
using Csla;
using CalneDor.Core.Design.DataAccess;
using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla.Rules;
using Csla.Rules.CommonRules;

namespace CalneDor.Core.Design
{
    [Serializable]
#pragma warning disable CS0659 // Type overrides Object.Equals(object o) but does not override Object.GetHashCode()
    public class DesignVersionCreator : CommandBase<DesignVersionCreator>
#pragma warning restore CS0659 // Type overrides Object.Equals(object o) but does not override Object.GetHashCode()
    {
        private static readonly PropertyInfo<DesignVersionCreationParameters> _creationParametersProperty = RegisterProperty<DesignVersionCreationParameters>(c => c.CreationParameters);
        public DesignVersionCreationParameters CreationParameters
        {
            get { return ReadProperty(_creationParametersProperty); }
            set { LoadProperty(_creationParametersProperty, value); }
        }



        private static readonly PropertyInfo<int> _createdDesignVersionIdProperty = RegisterProperty<int>(c => c.CreatedDesignVersionId);
        public int CreatedDesignVersionId
        {
            get { return ReadProperty(_createdDesignVersionIdProperty); }
            set { LoadProperty(_createdDesignVersionIdProperty, value); }
        }

        private static readonly PropertyInfo<string> _executedByProperty = RegisterProperty<string>(c => c.ExecutedBy);
        public string ExecutedBy
        {
            get { return ReadProperty(_executedByProperty); }
            set { LoadProperty(_executedByProperty, value); }
        }

        private static readonly PropertyInfo<bool> _successProperty = RegisterProperty<bool>(c => c.Success);
        public bool Success
        {
            get { return ReadProperty(_successProperty); }
            private set { LoadProperty(_successProperty, value); }
        }

        #region Constructor

        private DesignVersionCreator()
        { /* Require use of factory methods */ }

        /// <summary>
        /// Makes two data portal calls. CreateAsync runs DataPortal_Create locally because of
        /// RunLocal. ExecuteAsync then sends the prepared command to DataPortal_ExecuteAsync, and
        /// only CreatedDesignVersionId of the returned command is passed back.
        /// </summary>
        public static async Task<int> CreateAsync(DesignVersionCreationParameters creationParameters)
        {
            return (await DataPortal.ExecuteAsync<DesignVersionCreator>(await DataPortal.CreateAsync<DesignVersionCreator>(creationParameters))).CreatedDesignVersionId;
        }

#endregion

#region Authorization Rules

        [EditorBrowsable(EditorBrowsableState.Never)]
        public static void AddObjectAuthorizationRules()
        {
            // Allows the GetObject action on this command type only to members of the Users role.
            BusinessRules.AddRule(typeof(DesignVersionCreator), new IsInRole(Csla.Rules.AuthorizationActions.GetObject, "Users"));
        }

#endregion

#region Data Access

        [Create]
        [RunLocal]
        private void DataPortal_Create(DesignVersionCreationParameters creationParameters)
        {
            CreationParameters = creationParameters;
            // The user name is read during create, before execution, so the command already
            // carries the caller's identity when it is executed.
            ExecutedBy = ApplicationContext.User?.Identity?.Name;
        }

        [Execute]
        protected async Task DataPortal_ExecuteAsync([Inject] IDesignVersionCreatorRepository repository)
        {
            if(repository == null)
            {
                throw new ArgumentNullException(nameof(repository));
            }

            var data = new DesignVersionCreationDTO();
            data.DesignId = CreationParameters.DesignId;
            data.SourceDesignVersionId = CreationParameters.SourceDesignVersionId;
            // Status id 1 is the same value that DesignVersionEdit's create gives a new version.
            data.DesignVersionStatusId = 1;
            data.CreationReason = CreationParameters.CreationReason;
            data.CreatedBy = ExecutedBy;

            // Must run before the repository call, because it fills MajorVersion and MinorVersion
            // on this same DTO.
            await CalculateNewVersionNumbersAsync(data);

            // The repository returns a DTO whose Success and CreatedDesignVersionId are copied
            // onto the command.
            data = await repository.CreateCloneAsync(data);
            Success = data.Success;
            CreatedDesignVersionId = data.CreatedDesignVersionId;
        }

        /// <summary>
        /// Uses the last entry of the design's version list, in the order the list returns it. With
        /// no versions the result is 1.0 whatever the increment type. With a last entry of 2.3,
        /// Major gives 3.0 and Minor gives 2.4. Any other enum value throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private async Task CalculateNewVersionNumbersAsync(DesignVersionCreationDTO data)
        {
            var existingDesignVersionsList = await DesignVersionList.GetDesignVersionListAsync(data.DesignId);
            if (existingDesignVersionsList.Count < 1)
            {
                data.MajorVersion = 1;
                data.MinorVersion = 0;
            }
            else
            {
                switch (CreationParameters.VersionIncrementType)
                {
                    case VersionIncrementTypes.Major:
                        data.MajorVersion = existingDesignVersionsList[existingDesignVersionsList.Count - 1].MajorVersion + 1;
                        data.MinorVersion = 0;
                        break;
                    case VersionIncrementTypes.Minor:
                        data.MajorVersion = existingDesignVersionsList[existingDesignVersionsList.Count - 1].MajorVersion;
                        data.MinorVersion = existingDesignVersionsList[existingDesignVersionsList.Count - 1].MinorVersion + 1;
                        break;
                    default:
                        throw new ArgumentOutOfRangeException("VersionIncrementType", string.Format("Logic error - unknown version increment type! '{0}'", CreationParameters.VersionIncrementType));
                }
            }
        }
#endregion
    }
}
