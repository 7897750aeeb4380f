using CalneDor.CodeGen.Templating.Export;
using CalneDor.Core.Templating;
using CalneDor.CodeGen;

namespace CalneDor.UIOrchestration.Templating.Export;

/// <summary>
/// View mode for selecting and exporting templates.
/// </summary>
public class ManageExportViewModel
{
	#region Construction

	public ManageExportViewModel(
		INavigator navigator,
		CodeGenTemplateExportManager codeGenTemplateExportManager)
	{
		this._navigator = navigator;
		this._codeGenTemplateExportManager = codeGenTemplateExportManager;
	}

	#endregion
	
	#region Public Properties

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
	/// Describes if the data is actively being exported
	/// </summary>
	public bool IsExporting { get; private set; }

	/// <summary>
	/// Specifies the current view to be displayed to the user.
	/// </summary>
	public AvailableViews CurrentView { get; private set; }
	
	/// <summary>
	/// Prepared list of the available artefact templates.
	/// </summary>
	public ArtefactTemplateTree ArtefactTemplates { get; private set; } = null!;

	/// <summary>
	/// Prepared list of the available artefact set templates.
	/// </summary>
	public ArtefactSetTemplateTree ArtefactSetTemplates { get; private set; } = null!;

	/// <summary>
	/// The data model for display and edit.
	/// </summary>
	public CodeGenTemplateExportParameters Model { get; private set; } = null!;

	public List<string> Errors { get; private set; } = new();

	public string ExportOutcome { get; private set; } = "";

	#endregion
	
	#region Public Methods

	/// <summary>
	/// Initialises this instance so it's ready for user interaction.
	/// </summary>
	public async Task InitialiseAsync()
	{
		this.ArtefactTemplates = await ArtefactTemplateTree_LoadAsync();
		this.ArtefactSetTemplates = await ArtefactSetTemplateTree_LoadAsync();
		this.Model = CodeGenTemplateExportParameterFactory.CreateDefaultExportParameters();
		ChangeView(AvailableViews.Introduction);
	}

	public void TreeNodeSelected()
	{
	}

	public bool IsTemplateSelected(int templateId)
	{
		return this.Model
			.ArtefactTemplateIds
				.Contains(templateId);
	}

	public bool IsTemplateSetSelected(int templateId)
	{
		return this.Model
			.ArtefactSetTemplateIds
				.Contains(templateId);
	}

	public Task BeginSelectTemplatesAsync()
	{
		ChangeView(AvailableViews.SelectArtefactTemplates);
		return Task.CompletedTask;
	}

	public Task BeginSelectSetTemplatesAsync()
	{
		ChangeView(AvailableViews.SelectArtefactSetTemplates);
		return Task.CompletedTask;
	}
		

	public void ArtefactTemplateCheckChanged(int templateId)
	{
		if (this.Model.ArtefactTemplateIds.Contains(templateId))
		{
			this.Model.ArtefactTemplateIds.Remove(templateId);
		}
		else
		{
			this.Model.ArtefactTemplateIds.Add(templateId);
		}
	}
	
	public void ArtefactSetTemplateCheckChanged(int templateId)
	{
		if (this.Model.ArtefactSetTemplateIds.Contains(templateId))
		{
			this.Model.ArtefactSetTemplateIds.Remove(templateId);
		}
		else
		{
			this.Model.ArtefactSetTemplateIds.Add(templateId);
		}
	}

	public Task BeginEditParametersAsync()
	{
		ChangeView(AvailableViews.EditExportParameters);
		return Task.CompletedTask;
	}

	public async Task BeginExportAsync()
	{
		this.IsExporting = true;
		ChangeView(AvailableViews.DisplayExportResults);
		var exportResults = await this._codeGenTemplateExportManager.PerformExportAsync(this.Model);
		this.IsExporting = false;

		if (exportResults.Outcome == CodeGenTemplateExportOutcomes.Success)
		{
			this.ExportOutcome = "Export completed successfully";
			this.OnViewChanged?.Invoke();
		}
		else
		{
			this.Errors.Clear();
			this.Errors.AddRange(exportResults.Failures);
			this.ExportOutcome = "Export failed";
			this.OnViewChanged?.Invoke();

		}
	}

	/// <summary>
	/// Event handler for when the user cancels their changes.
	/// </summary>
	public void CancelModelEdit()
	{
		this.Model = CodeGenTemplateExportParameterFactory.CreateDefaultExportParameters();
		ChangeView(AvailableViews.SelectArtefactTemplates);
	}

	/// <summary>
	/// Event handler for when the user wants to cancel
	/// the current list display.
	/// </summary>
	public void CancelExport()
	{
		this._navigator.NavigateTo("/templates/home");
	}
	
	#endregion

	#region Overridable methods

	/// <summary>
	/// Retrieves an instance of <see cref="ArtefactTemplateTree"/>
	/// which can be overridden for testing purposes should it be required.
	/// </summary>
	/// <returns></returns>
	protected virtual Task<ArtefactTemplateTree> ArtefactTemplateTree_LoadAsync()
	{
		return ArtefactTemplateTree.GetArtefactTemplateTreeAsync(TemplatePurposes.ArtefactTemplates);
	}

	/// <summary>
	/// Retrieves an instance of <see cref="ArtefactSetTemplateTree"/>
	/// which can be overridden for testing purposes should it be required.
	/// </summary>
	/// <returns></returns>
	protected virtual Task<ArtefactSetTemplateTree> ArtefactSetTemplateTree_LoadAsync()
	{
		return ArtefactSetTemplateTree.GetArtefactSetTemplateTreeAsync();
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
	private readonly CodeGenTemplateExportManager _codeGenTemplateExportManager;

	/// <summary>
	/// Describes the possible views of the mode for this class.
	/// </summary>
	public enum AvailableViews : byte
	{
		Loading = 0,
		Introduction = 1,
		SelectArtefactTemplates = 2,
		SelectArtefactSetTemplates = 3,
		EditExportParameters = 4,
		DisplayExportResults = 5,
	}

	#endregion
}
