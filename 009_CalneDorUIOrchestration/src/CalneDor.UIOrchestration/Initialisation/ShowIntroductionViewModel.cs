/*
 * Shows the introduction only when the configuration manager reports it hasn't been seen, and
 * records completion so later starts go straight to the home page.
 */
using CalneDor.Core.Configuration;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Initialisation;

public class ShowIntroductionViewModel
{
    private readonly INavigator _navigator;
    private readonly AppConfigurationManager _configurationManager;

    public ShowIntroductionViewModel(INavigator navigator, AppConfigurationManager configurationManager)
    {
        _navigator = navigator;
        _configurationManager = configurationManager;
    }

    public AvailableViews CurrentView { get; private set; }

    public Task InitialiseAsync()
    {
        bool seenIntroduction = _configurationManager.HasSeenIntroduction();
        // When the introduction has already been seen, the user goes home and CurrentView stays
        // Loading.
        if (!seenIntroduction)
        {
            ChangeView(AvailableViews.ShowIntroduction);
            return Task.CompletedTask;
        }

        _navigator.NavigateTo("/home");
        return Task.CompletedTask;
    }

    public Task NextAsync()
    {
        // Moving to the key concepts help does not record completion; only CompleteAsync does
        // that.
        _navigator.NavigateTo("/help/keyconcepts");
        return Task.CompletedTask;
    }

    public async Task CompleteAsync()
    {
        // Checked first so completion is recorded only when it isn't already recorded.
        if (!_configurationManager.HasSeenIntroduction())
        {
            await _configurationManager.RecordIntroductionCompletionAsync();
        }

        _navigator.NavigateTo("/home");
    }

    private void ChangeView(AvailableViews newMode)
    {
        CurrentView = newMode;
    }

    public enum AvailableViews : byte
    {
        Loading = 0,
        ShowIntroduction
    }
}
