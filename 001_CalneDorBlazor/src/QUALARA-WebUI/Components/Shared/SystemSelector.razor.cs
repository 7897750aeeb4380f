/*
 * Renders an InputSelectNumber<int> whose options come from a system list loaded once during
 * initialisation. Value, ValueChanged, ValueExpression and any unmatched attributes are forwarded
 * to that inner select. Nothing is rendered until the list has loaded.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.Core.Systems;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace CalneDor.Blazor.WebUI.Components.Shared
{
    public class SystemSelector : ComponentBase
    {
        [Parameter]
        public int Value { get; set; }

        [Parameter]
        public EventCallback<int> ValueChanged { get; set; }

        [Parameter]
        public System.Linq.Expressions.Expression<Func<int>>? ValueExpression { get; set; }

        /// <summary>
        /// Gathers attributes that match no declared parameter, such as class or id, so they reach
        /// the inner select.
        /// </summary>
        [Parameter(CaptureUnmatchedValues = true)]
        public Dictionary<string, object>? AdditionalAttributes { get; set; }

        private SystemList? _systems;

        protected override async Task OnInitializedAsync()
        {
            await base.OnInitializedAsync();

            _systems = await SystemList.GetSystemListAsync();
        }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The first render can run before the awaited load finishes, so this check keeps the
            // select out until the list arrives.
            if (_systems != null)
            {
                builder.OpenComponent<InputSelectNumber<int>>(0);
                builder.AddMultipleAttributes(1, AdditionalAttributes);
                builder.AddAttribute(2, "Value", Value);
                builder.AddAttribute(3, "ValueChanged", EventCallback.Factory.Create<int>(this, ValueChanged));
                builder.AddAttribute(4, "ValueExpression", ValueExpression);
                builder.AddAttribute(5, "ChildContent", (RenderFragment)(childBuilder =>
                {
                    foreach (var system in _systems!)
                    {
                        childBuilder.OpenElement(8, "option");
                        // Each option's value is a system id, so choosing an option sets Value to
                        // that id.
                        childBuilder.AddAttribute(9, "value", system.SystemId);
                        childBuilder.AddContent(10, system.SystemName);
                        childBuilder.CloseElement();
                    }
                }));
                builder.CloseComponent();
            }
        }
    }
}
