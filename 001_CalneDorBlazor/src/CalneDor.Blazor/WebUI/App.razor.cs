/*
 * Root component that, on first initialisation, subscribes to view changes, initialises
 * configuration, checks licence status and hands it to the view model; each view change re-renders
 * it.
 */
using CalneDor.Blazor.Licensing;
using CalneDor.Blazor.WebUI.Components.Shared;
using CalneDor.Core.Configuration;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using System;
using System.Threading.Tasks;
using CalneDor.UIOrchestration;

namespace CalneDor.Blazor.WebUI
{
    public partial class App : ComponentBase, IDisposable
    {
        [Inject] private ILogger<App> _logger { get; set; }
        [Inject] private AppViewModel _vm { get; set; }

        [Inject] private AppConfigurationManager _configurationManager { get; set; }


        protected override async Task OnInitializedAsync()
        {
            // An already-initialised view model makes this instance skip subscribing and the
            // licence check.
            if (_vm.IsInitialised)
                return;

            _vm.OnViewChanged += OnViewChanged;

            // Runs before the licence check, which is given this configuration manager.
            _configurationManager.Initialise();

            var LicStatus = await LicenseChecker.CheckLicenseStatusAsync(_logger, _configurationManager);

            await _vm.InitialiseAsync(LicStatus);
        }

        private void OnViewChanged()
        {
            StateHasChanged();
        }

        public void Dispose()
        {
            // Unsubscribing stops the view model re-rendering a disposed component.
            _vm.OnViewChanged -= OnViewChanged;
        }

    }
}
