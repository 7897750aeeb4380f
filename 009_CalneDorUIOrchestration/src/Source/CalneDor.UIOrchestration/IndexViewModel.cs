namespace CalneDor.UIOrchestration;

/// <summary>
/// ViewModel for the main landing page of the application.
/// </summary>
public class IndexViewModel
{
	#region Construction
	
	public IndexViewModel(INavigator navigator)
	{
		_navigator = navigator;
	}

	#endregion
	
	#region Public Properties

	/// <summary>
	/// The mode that our view should be in.
	/// </summary>
	public AvailableViews CurrentView { get; private set; } = AvailableViews.Standard;

	#endregion
	
	#region Public Methods

	/// <summary>
	/// Initialises this instance.
	/// </summary>
	public Task InitialiseAsync()
	{
		return Task.CompletedTask;
	}

	/// <summary>
	/// Begins the process of opening an existing design.
	/// </summary>
	public void OpenDesign()
	{
		this._navigator.NavigateTo("/design/open");
	}

	/// <summary>
	/// Begins the process of creating a new design from templates.
	/// </summary>
	public void CreateDesign()
	{
		this._navigator.NavigateTo("/design/create");
	}

	/// <summary>
	/// Begins the process of cloning a design.
	/// </summary>
	public void CloneDesign()
	{
		this._navigator.NavigateTo("/design/clone");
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
	}

	#endregion
	
	#region Private Fields

	private readonly INavigator _navigator;
	
	/// <summary>
	/// Describes the possible views of the mode for this class.
	/// </summary>
	public enum AvailableViews : byte
	{
		Standard = 0xff
	}

	#endregion
}
