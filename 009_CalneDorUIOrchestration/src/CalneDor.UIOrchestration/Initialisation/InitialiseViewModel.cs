/*
 * Runs the application-wide configuration initialiser when the page initialises, then hands
 * control to the datastore initialisation page.
 */
using Csla.Security;

using CalneDor.Core;
using CalneDor.Core.Configuration;


namespace CalneDor.UIOrchestration.Initialisation;

public class InitialiseViewModel
{
    private readonly INavigator _navigator;

    public InitialiseViewModel(INavigator navigator)
    {
        _navigator = navigator;
    }

    public void OnInitialised()
    {
        AppConfigurationInitialiser.Initialise();

        _navigator.NavigateTo("/initialisation/InitialiseDatastore");
    }
}
