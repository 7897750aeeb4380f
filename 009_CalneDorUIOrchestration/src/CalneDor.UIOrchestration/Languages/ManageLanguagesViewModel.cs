/*
 * Manages languages through a list view and a single-language edit view. Inside the language being
 * edited, a nested editor handles one data type conversion. A language is saved only when its
 * whole edit is accepted, after which the list is reloaded. Conversion edits use the object's
 * BeginEdit, ApplyEdit and CancelEdit, so cancelling undoes just that conversion's changes. Data
 * access goes through protected virtual methods, and each view change raises OnViewChanged.
 */
using CalneDor.Core;
using CalneDor.Core.Languages;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Languages;

public class ManageLanguagesViewModel
{
    private readonly INavigator _navigator;

    public ManageLanguagesViewModel(INavigator navigator)
    {
        _navigator = navigator;
    }

    public System.Action? OnViewChanged { get; set; }
    public bool IsLoaded => CurrentView != AvailableViews.Loading;
    public AvailableViews CurrentView { get; private set; }

    public LanguageList List { get; private set; } = null!;
    public LanguageEdit Model { get; private set; } = null!;

    public DataTypeConversionEdit DataTypeConversion { get; private set; } = null!;

    public async Task InitialiseAsync()
    {
        List = await LanguageList_LoadAsync();
        ChangeView(AvailableViews.List);
    }

    public async Task BeginAddModelAsync()
    {
        Model = await LanguageEdit_CreateAsync();
        ChangeView(AvailableViews.EditModel);
    }

    public async Task BeginEditModelAsync(int languageId)
    {
        Model = await LanguageEdit_LoadAsync(languageId);
        ChangeView(AvailableViews.EditModel);
    }

    public async Task AcceptModelEditAsync()
    {
        // Saving happens here only. The view then passes through Loading while the list reloads,
        // so IsLoaded is false in between.
        await Model.SaveAndMergeAsync();
        Model = null!;

        ChangeView(AvailableViews.Loading);
        List = await LanguageList_LoadAsync();
        ChangeView(AvailableViews.List);
    }

    public void CancelModelEdit()
    {
        // Cancelling drops the loaded or new language without saving it.
        Model = null!;
        ChangeView(AvailableViews.List);
    }

    public async Task DeleteModelAsync(int languageId)
    {
        // Deletion works by id against the store and is followed by a list reload, whatever Model
        // currently holds.
        await LanguageEdit_DeleteAsync(languageId);

        ChangeView(AvailableViews.Loading);
        List = await LanguageList_LoadAsync();

        ChangeView(AvailableViews.List);
    }

    public void BeginEditDataTypeConversion(DataTypeConversionEdit dataTypeConversion)
    {
        DataTypeConversion = dataTypeConversion;
        // BeginEdit is called before the editor opens, so CancelEdit can return the conversion to
        // the state it had at this point.
        dataTypeConversion.BeginEdit();

        ChangeView(AvailableViews.EditDataTypeConversion);
    }

    public void AcceptDataTypeConversionEdit()
    {
        // ApplyEdit keeps the changes on the conversion inside Model; they reach the store only
        // when AcceptModelEditAsync saves the language.
        DataTypeConversion.ApplyEdit();
        DataTypeConversion = null!;

        ChangeView(AvailableViews.EditModel);
    }

    public void CancelDataTypeConversionEdit()
    {
        // CancelEdit undoes changes made since BeginEdit, and then the view returns to the
        // language editor.
        DataTypeConversion.CancelEdit();
        DataTypeConversion = null!;

        ChangeView(AvailableViews.EditModel);
    }

    public void CancelList()
    {
        _navigator.NavigateTo("/settings");
    }

    /// <summary>
    /// These protected virtual hooks wrap the static data access calls so a subclass can supply
    /// lists and languages from elsewhere.
    /// </summary>
    protected virtual Task<LanguageList> LanguageList_LoadAsync() => LanguageList.GetLanguageListAsync();
    protected virtual async Task<LanguageEdit> LanguageEdit_CreateAsync() => await LanguageEdit.NewLanguageEditAsync();
    protected virtual async Task<LanguageEdit> LanguageEdit_LoadAsync(int languageId) => await LanguageEdit.GetLanguageEditAsync(languageId);
    protected virtual async Task LanguageEdit_DeleteAsync(int languageId)
    {
        await LanguageEdit.DeleteLanguageEditAsync(languageId);
    }

    private void ChangeView(AvailableViews newMode)
    {
        CurrentView = newMode;
        OnViewChanged?.Invoke();
    }

    /// <summary>
    /// Loading is 0, the default, so a new instance reports not loaded until InitialiseAsync
    /// completes.
    /// </summary>
    public enum AvailableViews : byte
    {
        Loading = 0,
        List,
        EditModel,
        EditDataTypeConversion
    }
}
