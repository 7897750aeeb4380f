/*
 * Wraps Blazor's NavigationManager behind INavigator, so view models can change page without
 * depending on it directly.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;

namespace CalneDor.UIOrchestration.Navigation
{
    public class Navigator : INavigator
    {
        private readonly NavigationManager _navigationManager;
        public Navigator(NavigationManager navigationManager)
        {
            _navigationManager = navigationManager;
        }
        public void NavigateTo(string uri)
        {
            // Passing false for forceLoad keeps navigation inside the client-side router instead
            // of reloading the page.
            _navigationManager.NavigateTo(uri, false);
        }
    }
}
