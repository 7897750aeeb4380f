using Microsoft.Extensions.Logging;
using CalneDor.Core.Licensing;

namespace CalneDor.UIOrchestration;

/// <summary>
/// View mode for the main application page.
/// </summary>
public class AppViewModel
{
	public AppViewModel(ILogger<AppViewModel> logger)
	{
		_logger = logger;
	}

	/// <summary>
	/// The current main message for display.
	/// <remarks>
	/// Unless one of the error statuses is encountered,
	/// this will normally by an empty string.
	/// </remarks>
	/// </summary>
	public string MainMessage { get; private set; } = string.Empty;

	/// <summary>
	/// Other messages provided to the user via the portal.
	/// </summary>
	public List<string> AdditionalMessages { get; } = new();

	/// <summary>
	/// An action which can be provided by the side-app, which will be called
	/// every time the view changes.
	/// </summary>
	public Action? OnViewChanged { get; set; }

	/// <summary>
	/// Specifies the current view to be displayed to the user.
	/// </summary>
	public AvailableViews CurrentView { get; set; }

	public bool IsInitialised => _isInitialised;

	/// <summary>
	/// Initialise the view model.
	/// </summary>
	/// <param name="licenseStatus"></param>
	/// <returns></returns>
	public Task InitialiseAsync(LicenseStatuses licenseStatus)
	{
		if (licenseStatus == LicenseStatuses.Valid)
		{
			this.ChangeView(AvailableViews.Normal);
			_isInitialised = true;
			return Task.CompletedTask;
		}

		SelectMessageForStatus(licenseStatus);
		_isInitialised = true;
		return Task.CompletedTask;
	}
	/// <summary>
	/// Event handler for user accepting the warnings.
	/// </summary>
	public void AcceptWarnings()
	{
		ChangeView(AvailableViews.Normal);
	}

	#region Private Helpers

	private void SelectMessageForStatus(LicenseStatuses licenseStatus)
	{
		if (licenseStatus == LicenseStatuses.Error)
		{
			MainMessage = "There has been a problem whilst determining your license.";
			AdditionalMessages.Add("Please connect to the internet and restart the application!");
			ChangeView(AvailableViews.ShowErrors);
			return;
		}
		
		if (licenseStatus.HasFlag(LicenseStatuses.CouldNotDetermineLicense))
		{
			MainMessage = "We have been unable to determine your license.";
			AdditionalMessages.Add("Please connect to the internet and restart the application!");
			ChangeView(AvailableViews.ShowErrors);
			return;
		}
		
		if (licenseStatus.HasFlag(LicenseStatuses.Expired))
		{
			MainMessage = "Your license has expired and you may no longer make use of this application.";
			AdditionalMessages.Add("If you think you should still have a valid license, please");
			AdditionalMessages.Add("connect to the internet and restart the application.");
			ChangeView(AvailableViews.ShowErrors);
			return;
		}

		if (licenseStatus.HasFlag(LicenseStatuses.Retired))
		{
			MainMessage = "This version of the application has been retired.";
			AdditionalMessages.Add("Please download a newer version!");
			ChangeView(AvailableViews.ShowErrors);
			return;
		}

		if (licenseStatus.HasFlag(LicenseStatuses.AtRiskOfExpiration))
		{
			MainMessage = "Your license is at risk of expiring, as we have been unable to refresh it.";
			AdditionalMessages.Add("Please connect to the internet to enable it to be refreshed!");
			AdditionalMessages.Add("Failure to resolve this problem could lead to loss of access to the application.");
			ChangeView(AvailableViews.ShowWarnings);
			return;
		}

		if (licenseStatus.HasFlag(LicenseStatuses.Deprecated))
		{
			MainMessage = "This version of the application has been deprecated, and will soon be retired.";
			AdditionalMessages.Add("Please download a newer version at your soonest convenience.");
			ChangeView(AvailableViews.ShowWarnings);
		}
	}

	/// <summary>
	/// Helper to change views
	/// </summary>
	/// <param name="newMode"></param>
	private void ChangeView(AvailableViews newMode)
	{
		CurrentView = newMode;
		this.OnViewChanged?.Invoke();
	}
	
	#endregion
	
	#region Private Fields

	private bool _isInitialised;
	private readonly ILogger _logger;

	/// <summary>
	/// Describes the possible views of the mode for this class.
	/// </summary>
	public enum AvailableViews : byte
	{
		Loading = 0,
		ShowErrors = 1,
		ShowWarnings = 2,
		Normal = 0xff
	}

	#endregion
}
