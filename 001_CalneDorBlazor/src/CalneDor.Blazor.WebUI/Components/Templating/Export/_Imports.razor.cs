using CalneDor.Blazor.WebUI.Components.Shared.ModalDialog;
using CalneDor.Core.Design;
using CalneDor.Core.Templating;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Csla;
using Csla.Blazor;
using CalneDor.UIOrchestration.Design;
using ItemDeletedEventArgs=CalneDor.UIOrchestration.Design.ItemDeletedEventArgs;
using ItemSelectedEventArgs=CalneDor.UIOrchestration.Design.ItemSelectedEventArgs;

namespace CalneDor.Blazor.WebUI.Components.Templating.Export {
	public class _Imports {
		protected void Execute() { }
	}

}
