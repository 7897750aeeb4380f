namespace CalneDor.Blazor.WebUI.Components.Shared
{
	using System;
	using System.Collections.Generic;
	using System.Threading.Tasks;
	using Microsoft.AspNetCore.Components;

	/// <summary>
	/// Component that represents a panel which can be expanded or collapsed.
	/// </summary>
	public partial class CollapsePanel
	{
		private bool _collapsed = true;
		private bool _initialStateSet;
		private string _collapseSymbolStyle = "";
		private string _contentStyles = "";
		private bool _animateChange;

		/// <summary>
		/// Gets or sets the title of the panel.
		/// </summary>
		[Parameter]
		public string Title { get; set; }

		/// <summary>
		/// Gets or sets a value indicating whether the panel is initially collapsed.
		/// </summary>
		[Parameter]
		public bool InitiallyCollapsed { get; set; } = true;

		/// <summary>
		/// Gets or sets an action to call when the panel's collapsed state changes.
		/// </summary>
		[Parameter]
		public EventCallback<CollapsedChangedEventArgs> CollapsedChanged { get; set; }

		[Parameter]
		public RenderFragment ChildContent { get; set; }

		[Parameter(CaptureUnmatchedValues = true)]
		public Dictionary<string, object> AdditionalAttributes { get; set; }

		protected override void OnParametersSet()
		{
			base.OnParametersSet();

			if (!this._initialStateSet)
			{
				this._collapsed = this.InitiallyCollapsed;
				this._initialStateSet = true;
			}

			this.ApplyCollapseState();
		}

		private async Task ToggleCollapse()
		{
			this._collapsed = !this._collapsed;
			this._animateChange = true;
			this.ApplyCollapseState();
			await this.CollapsedChanged.InvokeAsync(new CollapsedChangedEventArgs(this._collapsed));
		}

		private void ApplyCollapseState()
		{
			if (this._collapsed)
			{
				this._collapseSymbolStyle = "oi oi-chevron-bottom";
				this._contentStyles = "collapsed";
			}
			else
			{
				this._collapseSymbolStyle = "oi oi-chevron-top";
				this._contentStyles = "expanded";
			}

			if (this._animateChange)
			{
				this._contentStyles += " animate";
			}
		}

    /// <summary>
    /// Arguments passed when the collapsed state has changed.
    /// </summary>
    public class CollapsedChangedEventArgs : EventArgs
		{
			public CollapsedChangedEventArgs(bool collapsed)
			{
				this.Collapsed = collapsed;
			}

			/// <summary>
			/// Gets a value indicating whether the panel is collapsed.
			/// </summary>
			public bool Collapsed { get; private set; }
		}
	}
}
