/*
 * Declares an empty class whose only method, Execute, has no body, so the file contributes nothing
 * beyond its using directives.
 */
using CalneDor.Blazor.WebUI.Components.Shared.ModalDialog;
using CalneDor.Core.Design;
using CalneDor.Core.Templating;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.Logging;
using Csla;
using Csla.Blazor;
using CalneDor.UIOrchestration.Design;

namespace CalneDor.Blazor.WebUI.Components.Templating.Export {
	public class _Imports {
		protected void Execute() { }
	}

}
