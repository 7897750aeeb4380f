namespace CalneDor.Blazor.WebUI.Components.Shared
{
	using Microsoft.AspNetCore.Components;
	using Microsoft.AspNetCore.Components.Forms;
	using System.Globalization;

	/// <summary>
	/// Radio button input component.
	/// </summary>
	/// <typeparam name="TValue">The radio value type.</typeparam>
	public class InputRadio<TValue> : InputBase<TValue>
	{
		[Parameter]
		public TValue SelectedValue { get; set; }

		protected override void BuildRenderTree(
			Microsoft.AspNetCore.Components.Rendering.RenderTreeBuilder __builder)
		{
			__builder.OpenElement(0, "input");
			__builder.AddMultipleAttributes(1, AdditionalAttributes);
			__builder.AddAttribute(2, "type", "radio");
			__builder.AddAttribute(3, "value", SelectedValue);
			__builder.AddAttribute(4, "checked", SelectedValue.Equals(Value));
			__builder.AddAttribute(5, "onchange", EventCallback.Factory.Create<ChangeEventArgs>(this, OnChange));
			__builder.CloseElement();
		}

		private void OnChange(ChangeEventArgs args)
		{
			this.CurrentValueAsString = args.Value.ToString();
		}

		/// <summary>
		/// Attempts to parse a value from a string.
		/// </summary>
		/// <param name="value">The value.</param>
		/// <param name="result">The result.</param>
		/// <param name="errorMessage">Any parsing error message.</param>
		/// <returns>Indication of whether the parsing succeeded.</returns>
		protected override bool TryParseValueFromString(string value, out TValue result, out string errorMessage)
		{
			if (BindConverter.TryConvertTo<TValue>(value, CultureInfo.CurrentCulture, out result))
			{
				errorMessage = null;
				return true;
			}

			result = default;
			errorMessage = $"{FieldIdentifier.FieldName} field isn't valid.";
			return false;
		}
	}
}
