/*
 * Coordinates editing of coding standards through nested views. The list of standards contains the
 * standard being edited, which contains a language configuration, which contains a naming
 * template. Each level keeps the object under edit in a property and returns to its parent view on
 * accept or cancel. Only accepting the whole standard saves anything, through SaveAndMergeAsync,
 * after which the list is reloaded. New child items are added to their parent collection at once
 * and flagged, so cancelling removes them again. Data access goes through protected virtual
 * methods, and every view change raises OnViewChanged.
 */
using CalneDor.Core;
using CalneDor.Core.Languages;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Languages;

public class ManageCodingStandardsViewModel
{
    private readonly INavigator _navigator;

    public ManageCodingStandardsViewModel(INavigator navigator)
    {
        _navigator = navigator;
    }

    public System.Action? OnViewChanged { get; set; }
    public bool IsLoaded => CurrentView != AvailableViews.Loading;
    public AvailableViews CurrentView { get; private set; }

    /// <summary>
    /// These lists are assigned by InitialiseAsync; until then the properties hold null despite
    /// their non-nullable types.
    /// </summary>
    public LanguageList LanguageList { get; private set; } = null!;
    public NamingConventionList NamingConventionList { get; private set; } = null!;

    public CodingStandardList List { get; private set; } = null!;
    public CodingStandardEdit Model { get; private set; } = null!;

    public LanguageConfigurationEdit LanguageConfiguration { get; private set; } = null!;
    /// <summary>
    /// True only while the current language configuration was created by
    /// BeginAddLanguageConfigurationAsync, so a cancel knows to remove it from Model.
    /// </summary>
    public bool NewLanguageConfigurationAdded { get; private set; }

    public NamingTemplateEdit NamingTemplate { get; private set; } = null!;
    public bool NewNamingTemplateAdded { get; private set; }

    public async Task InitialiseAsync()
    {
        // The three loads are awaited one after another, and the List view is shown only after all
        // of them complete.
        List = await CodingStandardList_LoadAsync();
        LanguageList = await LanguageList_LoadAsync();
        NamingConventionList = await NamingConventionList_LoadAsync();

        ChangeView(AvailableViews.List);
    }

    #region Model Edit
    public async Task BeginAddModelAsync()
    {
        Model = await CodingStandardEdit_CreateAsync();
        ChangeView(AvailableViews.EditModel);
    }

    public async Task BeginEditModelAsync(int codingStandardId)
    {
        Model = await CodingStandardEdit_LoadAsync(codingStandardId);
        ChangeView(AvailableViews.EditModel);
    }

    public async Task AcceptModelEditAsync()
    {
        // This is the only step in this class that saves; child accepts before it only change
        // Model in memory.
        await Model.SaveAndMergeAsync();
        Model = null!;

        // The view passes through Loading while the list reloads, so IsLoaded is false until the
        // refreshed list is in place.
        ChangeView(AvailableViews.Loading);
        List = await CodingStandardList_LoadAsync();
        ChangeView(AvailableViews.List);
    }

    public void CancelModelEdit()
    {
        // Cancelling drops the in-memory edit without saving any of its changes.
        Model = null!;
        ChangeView(AvailableViews.List);
    }


    public async Task DeleteModelAsync(int codingStandardId)
    {
        // Deletion works by id against the store, independently of whatever Model currently holds,
        // and the list is then reloaded to reflect it.
        await CodingStandardEdit_DeleteAsync(codingStandardId);

        ChangeView(AvailableViews.Loading);
        List = await CodingStandardList_LoadAsync();

        ChangeView(AvailableViews.List);
    }
    #endregion

    #region Language Configuration Edit
    public Task BeginAddLanguageConfigurationAsync()
    {
        // Requires Model to be set. The new configuration joins Model's collection immediately and
        // stays there unless this edit is cancelled.
        LanguageConfiguration = Model.LanguageConfigurationEdits.AddNew();
        NewLanguageConfigurationAdded = true;

        ChangeView(AvailableViews.EditLanguageConfiguration);
        return Task.CompletedTask;
    }

    public Task BeginEditLanguageConfigurationAsync(LanguageConfigurationEdit languageConfiguration)
    {
        LanguageConfiguration = languageConfiguration;
        NewLanguageConfigurationAdded = false;

        ChangeView(AvailableViews.EditLanguageConfiguration);
        return Task.CompletedTask;
    }

    public Task AcceptLanguageConfigurationEditAsync()
    {
        // Accepting only clears the new-item flag and returns to the model view; the configuration
        // stays in Model unsaved.
        NewLanguageConfigurationAdded = false;
        ChangeView(AvailableViews.EditModel);
        return Task.CompletedTask;
    }

    public void CancelLanguageConfigurationEdit()
    {
        // Only a newly added configuration is removed. For an existing one, changes already made
        // through the bound object remain in Model.
        if (NewLanguageConfigurationAdded)
        {
            Model.LanguageConfigurationEdits.Remove(LanguageConfiguration);
            NewLanguageConfigurationAdded = false;
        }

        LanguageConfiguration = null!;
        ChangeView(AvailableViews.EditModel);
    }

    public Task DeleteLanguageConfigurationAsync(LanguageConfigurationEdit languageConfiguration)
    {
        Model.LanguageConfigurationEdits.Remove(languageConfiguration);
        // The flag is reset so a later cancel cannot try to remove an item on behalf of this
        // deleted one.
        NewLanguageConfigurationAdded = false;

        ChangeView(AvailableViews.EditModel);
        return Task.CompletedTask;
    }
    #endregion

    #region Naming Template Edit
    public Task BeginAddNamingTemplateAsync()
    {
        // Requires LanguageConfiguration to be set. The new template is added to that
        // configuration's collection at once.
        NamingTemplate = LanguageConfiguration.NamingTemplateEdits.AddNew();
        NewNamingTemplateAdded = true;

        ChangeView(AvailableViews.EditNamingTemplate);
        return Task.CompletedTask;
    }

    public Task BeginEditNamingTemplateAsync(NamingTemplateEdit namingTemplate)
    {
        NamingTemplate = namingTemplate;
        NewNamingTemplateAdded = false;

        ChangeView(AvailableViews.EditNamingTemplate);
        return Task.CompletedTask;
    }

    public Task AcceptNamingTemplateEditAsync()
    {
        NewNamingTemplateAdded = false;
        ChangeView(AvailableViews.EditLanguageConfiguration);
        return Task.CompletedTask;
    }

    public void CancelNamingTemplateEdit()
    {
        // This follows the same rule as the language configuration cancel: only a template added
        // by BeginAddNamingTemplateAsync is removed.
        if (NewNamingTemplateAdded)
        {
            LanguageConfiguration.NamingTemplateEdits.Remove(NamingTemplate);
            NewNamingTemplateAdded = false;
        }

        NamingTemplate = null!;
        ChangeView(AvailableViews.EditLanguageConfiguration);
    }

    public Task DeleteNamingTemplateAsync(NamingTemplateEdit namingTemplate)
    {
        // The template is removed from the current language configuration, and the selection and
        // new-item flag are reset with it.
        LanguageConfiguration.NamingTemplateEdits.Remove(namingTemplate);

        NewNamingTemplateAdded = false;
        NamingTemplate = null!;

        ChangeView(AvailableViews.EditLanguageConfiguration);
        return Task.CompletedTask;
    }
    #endregion

    /// <summary>
    /// Leaves for the settings page without saving any edit in progress.
    /// </summary>
    public void CancelList()
    {
        _navigator.NavigateTo("/settings");
    }

    /// <summary>
    /// These protected virtual hooks wrap the static data access calls so a subclass can replace
    /// where lists and standards come from.
    /// </summary>
    protected virtual Task<CodingStandardList> CodingStandardList_LoadAsync() => CodingStandardList.GetCodingStandardListAsync();
    protected virtual async Task<CodingStandardEdit> CodingStandardEdit_CreateAsync() => await CodingStandardEdit.NewCodingStandardEditAsync();
    protected virtual async Task<CodingStandardEdit> CodingStandardEdit_LoadAsync(int codingStandardId) => await CodingStandardEdit.GetCodingStandardEditAsync(codingStandardId);
    protected virtual async Task CodingStandardEdit_DeleteAsync(int codingStandardId)
    {
        await CodingStandardEdit.DeleteCodingStandardEditAsync(codingStandardId);
    }

    protected virtual Task<LanguageList> LanguageList_LoadAsync() => LanguageList.GetLanguageListAsync();
    protected virtual Task<NamingConventionList> NamingConventionList_LoadAsync() => NamingConventionList.GetNamingConventionListAsync();

    private void ChangeView(AvailableViews newMode)
    {
        CurrentView = newMode;
        OnViewChanged?.Invoke();
    }

    /// <summary>
    /// Loading is 0, the default, so IsLoaded is false until InitialiseAsync switches to List.
    /// </summary>
    public enum AvailableViews : byte
    {
        Loading = 0,
        List,
        EditModel,
        EditLanguageConfiguration,
        EditNamingTemplate
    }
}
