/*
 * Blazor code-behind for a selector whose view model comes from dependency injection rather than
 * the parent, and which exposes an int value for two-way binding.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.UIOrchestration.Languages;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;

namespace CalneDor.Blazor.WebUI.Components.Languages
{
    public partial class LanguageSelector
    {
        [Inject]
        LanguageSelectorViewModel ViewModel { get; set; }

        /// <summary>
        /// Gathers any attributes the caller sets that match no other parameter.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object> UnmatchedAttributes { get; set; }

        [Parameter]
        public int Value { get; set; }

        [Parameter]
        public EventCallback<int> ValueChanged { get; set; }

        [Parameter]
        public System.Linq.Expressions.Expression<System.Func<int>> ValueExpression { get; set; }

        protected override async Task OnInitializedAsync()
        {
            // Loads the injected view model's state once, when the component first initializes.
            await ViewModel.OnInitializedAsync();
        }
    }
}
