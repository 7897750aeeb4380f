/*
 * Renders a select element and parses the chosen option into the bound value before calling any
 * onchange handler the caller supplied, passing it the same event.
 */
using System.Linq;
using System.Threading.Tasks;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Rendering;

namespace CalneDor.Blazor.WebUI.Components
{
	/// <summary>
	/// A select bound to a number or an enum. A caller's own onchange handler runs after the value is taken.
	/// </summary>
	public class InputSelectNumber<TValue> : InputSelect<TValue>
	{
		protected override void BuildRenderTree(RenderTreeBuilder builder)
		{
			builder.OpenElement(0, "select");
			// The caller's onchange is held back, so the element's only onchange is the
			// component's own at sequence 4.
			builder.AddMultipleAttributes(1, AdditionalAttributes?.Where(a => a.Key != "onchange"));
			builder.AddAttribute(2, "class", CssClass);
			builder.AddAttribute(3, "value", CurrentValueAsString);
			builder.AddAttribute(4, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChangeAsync));
			builder.AddContent(5, ChildContent);
			builder.CloseElement();
		}

		private async Task OnChangeAsync(ChangeEventArgs e)
		{
			CurrentValueAsString = e.Value?.ToString();

			// Only a handler passed as EventCallback<ChangeEventArgs> is forwarded; a handler of
			// any other type is not called.
			if (AdditionalAttributes != null && AdditionalAttributes.TryGetValue("onchange", out var handler) && handler is EventCallback<ChangeEventArgs> callback)
			{
				await callback.InvokeAsync(e);
			}
		}
	}
}
