using System;
using System.ComponentModel;
using System.Threading.Tasks;
using Csla;
using CalneDor.Core.Templating.DataAccess;
using SmartDate = Csla.Core.SmartDate;

namespace CalneDor.Core.Templating
{
/// <summary>
/// ArtefactTemplateSummaryInfo (read only object).<br />
/// This is a generated base class of <see cref="ArtefactTemplateSummaryInfo"/> business object.
/// </summary>
[Serializable]
public class ArtefactTemplateSummaryInfo : ReadOnlyBase<ArtefactTemplateSummaryInfo>
{
    #region Business Properties

    /// <summary>
    /// Maintains metadata about <see cref="ArtefactTemplateId"/> property.
    /// </summary>
    private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
    /// <summary>
    /// ArtefactTemplateId<br />
    /// This is a generated base property.
    /// </summary>
    public int ArtefactTemplateId
    {
        get { return GetProperty(_artefactTemplateIdProperty); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="PrimaryGenerationLanguageCode"/> property.
    /// </summary>
    private static readonly PropertyInfo<string> _primaryGenerationLanguageCodeProperty = RegisterProperty<string>(nameof(PrimaryGenerationLanguageCode));
    /// <summary>
    /// PrimaryGenerationLanguageCode<br />
    /// This is a generated base property.
    /// </summary>
    public string PrimaryGenerationLanguageCode
    {
        get { return GetProperty(_primaryGenerationLanguageCodeProperty); }
    }

    /// <summary>
    /// Maintains metadata about <see cref="OutputEncoding"/> property.
    /// </summary>
    private static readonly PropertyInfo<OutputEncodings> _outputEncodingProperty = RegisterProperty<OutputEncodings>(nameof(OutputEncoding));
    /// <summary>
    /// OutputEncoding<br />
    /// This is a generated base property.
    /// </summary>
    public OutputEncodings OutputEncoding
    {
        get { return GetProperty(_outputEncodingProperty); }
    }

    /// <summary>
    /// Maintains metadata about child <see cref="ArtefactTemplateHelpers"/> property.
    /// </summary>
    private static readonly PropertyInfo<ArtefactTemplateHelperList> _artefactTemplateHelpersProperty = RegisterProperty<ArtefactTemplateHelperList>(nameof(ArtefactTemplateHelpers));
    /// <summary>
    /// Gets the ArtefactTemplateHelpers.
    /// </summary>
    /// <value>The ArtefactTemplateHelpers.</value>
    public ArtefactTemplateHelperList ArtefactTemplateHelpers
    {
        get { return ReadProperty(_artefactTemplateHelpersProperty); }
    }

    #endregion

    #region Constructor

    private ArtefactTemplateSummaryInfo() { /* Use factory methods and do not use direct creation. */ }

    /// <summary>
    /// Factory method. Loads a <see cref="ArtefactTemplateSummaryInfo"/> object, based on given parameters.
    /// </summary>
    /// <param name="artefactTemplateId">The ArtefactTemplateId parameter of the ArtefactTemplateSummaryInfo to fetch.</param>
    /// <returns>A reference to the fetched <see cref="ArtefactTemplateSummaryInfo"/> object.</returns>
    public static async Task<ArtefactTemplateSummaryInfo> GetArtefactTemplateSummaryInfoAsync(int artefactTemplateId)
    {
        return await DataPortal.FetchAsync<ArtefactTemplateSummaryInfo>(new Criteria(artefactTemplateId));
    }

    #endregion

    #region Authorization Rules

    /// <summary>
    /// Adds the object authorization rules.
    /// </summary>
    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
        Csla.Rules.BusinessRules.AddRule(typeof(ArtefactTemplateSummaryInfo), new Csla.Rules.CommonRules.IsInRole(Csla.Rules.AuthorizationActions.EditObject, "Users"));
    }

    #endregion

    #region Data Access

    /// <summary>
    /// Loads a <see cref="ArtefactTemplateSummaryInfo"/> object from the database, based on given criteria.
    /// </summary>
    /// <param name="criteria">The fetch criteria.</param>
    /// <param name="repository">An instance of <see cref="IArtefactTemplateSummaryInfoRepository"/>.</param>
    [Fetch]
    private async Task DataPortal_FetchAsync(Criteria criteria, [Inject] IArtefactTemplateSummaryInfoRepository repository)
    {
        if (repository == null)
        {
            throw new ArgumentNullException(nameof(repository));
        }

        var data = await repository.FetchAsync(criteria.ArtefactTemplateId);
        await LoadObjectAsync(data);
    }

    /// <summary>
    /// Loads object fields from the supplied data transfer object (DTO).
    /// </summary>
    /// <param name="data">The data transfer object (DTO) - a ArtefactTemplateSummaryInfo.</param>
    private async Task LoadObjectAsync(ArtefactTemplateSummaryInfoDTO data)
    {
        LoadProperty(_artefactTemplateIdProperty, data.ArtefactTemplateId);
        LoadProperty(_primaryGenerationLanguageCodeProperty, data.PrimaryGenerationLanguageCode);
        LoadProperty(_outputEncodingProperty, data.OutputEncoding);
        var artefactTemplateHelpers = await DataPortal.FetchChildAsync<ArtefactTemplateHelperList>(data.ArtefactTemplateId);
        LoadProperty(_artefactTemplateHelpersProperty, artefactTemplateHelpers);
    }

    #endregion

    #region Nested Criteria class

    /// <summary>
    /// Criteria object that is used by <see cref="ArtefactTemplateSummaryInfo"/> object to fetch data from the database.
    /// </summary>
    [Serializable]
    private class Criteria : CriteriaBase<Criteria>
    {
        /// <summary>
        /// Maintains metadata about <see cref="ArtefactTemplateId"/> property.
        /// </summary>
        private static readonly PropertyInfo<int> _artefactTemplateIdProperty = RegisterProperty<int>(nameof(ArtefactTemplateId));
        /// <summary>
        /// ArtefactTemplateId<br />
        /// This is a generated base property.
        /// </summary>
        public int ArtefactTemplateId
        {
            get { return ReadProperty(_artefactTemplateIdProperty); }
            private set { LoadProperty(_artefactTemplateIdProperty, value); }
        }

        public Criteria() { /* Required by DataPortal */ }

        public Criteria(int artefactTemplateId)
        {
            ArtefactTemplateId = artefactTemplateId;
        }
    }

    #endregion
}
}
