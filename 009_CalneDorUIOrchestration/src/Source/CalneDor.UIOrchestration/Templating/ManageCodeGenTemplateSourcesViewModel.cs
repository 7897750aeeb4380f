using Csla;
using CalneDor.Core.Templating;

namespace CalneDor.UIOrchestration.Templating;

/// <summary>
/// View mode for editing CodeGenTemplateSource values.
/// </summary>
public class ManageCodeGenTemplateSourcesViewModel
{
	public ManageCodeGenTemplateSourcesViewModel(INavigator navigator)
	{
		_navigator = navigator;
	}

	/// <summary>
	/// An action which can be provided by the side-app, which will be called
	/// every time the view changes.
	/// </summary>
	public Action? OnViewChanged { get; set; }

	/// <summary>
	/// Describes if the data model on display is loaded and ready
	/// </summary>
	public bool IsLoaded => this.CurrentView != AvailableViews.Loading;

	/// <summary>
	/// Specifies the current view to be displayed to the user.
	/// </summary>
	public AvailableViews CurrentView { get; private set; }
	
	/// <summary>
	/// The data model for display and edit.
	/// </summary>
	public CodeGenTemplateSourceList List { get; private set; } = null!;

	/// <summary>
	/// The data model for display and edit.
	/// </summary>
	public CodeGenTemplateSourceEdit? Model { get; private set; }

	/// <summary>
	/// Initialises this instance so it's ready for user interaction.
	/// </summary>
	public async Task InitialiseAsync()
	{
		this.List = await CodeGenTemplateSourceList_LoadAsync();
		ChangeView(AvailableViews.List);
	}

	/// <summary>
	/// Event handler for when the user wants to add
	/// a new model instance.
	/// </summary>
	public async Task BeginAddModelAsync()
	{
		this.Model = await CodeGenTemplateSourceEdit_CreateAsync();
		
		ChangeView(AvailableViews.EditModel);
	}

	/// <summary>
	/// Event handler for when the user wants to edit an existing data model.
	/// </summary>
	public async Task BeginEditModelAsync(int codeGenTemplateSourceId)
	{
		this.Model = await this.CodeGenTemplateSourceEdit_LoadAsync(codeGenTemplateSourceId);
		ChangeView(AvailableViews.EditModel);
	}

	/// <summary>
	/// Event handler for when the user accepts their changes.
	/// </summary>
	public async Task AcceptModelEditAsync()
	{
		await this.Model!.SaveAndMergeAsync();
		this.Model = null;
		ChangeView(AvailableViews.Loading);
		
		this.List = await CodeGenTemplateSourceList_LoadAsync();
		ChangeView(AvailableViews.List);
	}

	/// <summary>
	/// Event handler for when the user cancels their changes.
	/// </summary>
	public void CancelModelEdit()
	{
		this.Model = null;
		ChangeView(AvailableViews.List);
	}

	/// <summary>
	/// Event handler for when the user wants to delete
	/// a particular model instance.
	/// </summary>
	public async Task DeleteModelAsync(int codeGenTemplateSourceId)
	{
		await this.CodeGenTemplateSourceEdit_DeleteAsync(codeGenTemplateSourceId);
		ChangeView(AvailableViews.Loading);
		
		this.List = await CodeGenTemplateSourceList_LoadAsync();
		ChangeView(AvailableViews.List);
	}

	/// <summary>
	/// Event handler for when the user wants to cancel
	/// the current list display.
	/// </summary>
	public void CancelList()
	{
		this._navigator.NavigateTo("/templates/home");
	}

	#region Overridable methods

	/// <summary>
	/// Retrieves an instance of <see cref="CodeGenTemplateSourceList"/>
	/// which can be overridden for testing purposes should it be required.
	/// </summary>
	/// <returns></returns>
	protected virtual Task<CodeGenTemplateSourceList> CodeGenTemplateSourceList_LoadAsync()
	{
		return CodeGenTemplateSourceList.GetCodeGenTemplateSourceListAsync();
	}

	/// <summary>
	/// Creates a new instance of a <see cref="CodeGenTemplateSourceEdit"/>
	/// instance for testing purposes.
	/// </summary>
	/// <returns></returns>
	protected virtual async Task<CodeGenTemplateSourceEdit> CodeGenTemplateSourceEdit_CreateAsync()
	{
		return await CodeGenTemplateSourceEdit.NewCodeGenTemplateSourceEditAsync();
	}

	/// <summary>
	/// Loads an instance of <see cref="CodeGenTemplateSourceEdit"/>
	/// based on its identity - this allows for test stubbing.
	/// </summary>
	/// <returns></returns>
	protected virtual async Task<CodeGenTemplateSourceEdit> CodeGenTemplateSourceEdit_LoadAsync(int codeGenTemplateSourceId)
	{
		return await CodeGenTemplateSourceEdit.GetCodeGenTemplateSourceEditAsync(codeGenTemplateSourceId);
	}

	/// <summary>
	/// Deletes an instance of <see cref="CodeGenTemplateSourceEdit"/>
	/// based on its identity - this allows for test stubbing.
	/// </summary>
	/// <returns></returns>
	protected virtual async Task CodeGenTemplateSourceEdit_DeleteAsync(int codeGenTemplateSourceId)
	{
		await CodeGenTemplateSourceEdit.DeleteCodeGenTemplateSourceEditAsync(codeGenTemplateSourceId);
	}

	#endregion
	
	#region Internal Methods

	/// <summary>
	/// Acts to switch the current mode, which will result in redrawing of the view
	/// once the newMode var is assigned.
	/// </summary>
	/// <param name="newMode"></param>
	private void ChangeView(AvailableViews newMode)
	{
		this.CurrentView = newMode;
		this.OnViewChanged?.Invoke();
	}

	#endregion
	
	#region Private Fields

	private readonly INavigator _navigator;
	
	/// <summary>
	/// Describes the possible views of the mode for this class.
	/// </summary>
	public enum AvailableViews : byte
	{
		Loading = 0,
		List = 1,
		EditModel = 2
	}

	#endregion
}
