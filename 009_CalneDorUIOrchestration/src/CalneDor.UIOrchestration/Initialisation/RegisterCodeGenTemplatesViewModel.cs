/*
 * Registers code generation template sources, then moves on to the introduction page. When the
 * registrar reports any failures, it stays on this page instead. It fills MainMessage and
 * AdditionalMessages and switches the view so the user can read them before continuing.
 */
using CalneDor.CodeGen.Templating.Discovery;

using System.Collections.Generic;
using System.Threading.Tasks;

namespace CalneDor.UIOrchestration.Initialisation;

public class RegisterCodeGenTemplatesViewModel
{
    private readonly INavigator _navigator;
    private readonly CodeGenTemplateSourceRegistrar _templateSourceRegistrar;

    public string MainMessage { get; private set; } = string.Empty;
    public List<string> AdditionalMessages { get; } = [];

    public RegisterCodeGenTemplatesViewModel(INavigator navigator, CodeGenTemplateSourceRegistrar templateSourceRegistrar)
    {
        _navigator = navigator;
        _templateSourceRegistrar = templateSourceRegistrar;
    }

    public AvailableViews CurrentView { get; private set; }

    public async Task InitialiseAsync()
    {
        bool registrationPassed = await RegisterCodeGenTemplates();

        if (!registrationPassed)
        {
            ChangeView(AvailableViews.ShowRegistrationFailures);
            return;
        }

        _navigator.NavigateTo("/Initialisation/ShowIntroduction");
    }

    /// <summary>
    /// After reviewing the failures, the user continues to the same introduction page as the
    /// success path.
    /// </summary>
    public void AcceptRegistrationFailures()
    {
        _navigator.NavigateTo("/Initialisation/ShowIntroduction");
    }

    private async Task<bool> RegisterCodeGenTemplates()
    {
        IReadOnlyList<string> registrationFailures = await _templateSourceRegistrar.RegisterCodeGenTemplates();
        // An empty failure list counts as success. A single entry is enough to switch to the
        // failure view.
        bool failuresFound = registrationFailures.Count > 0;

        if (failuresFound)
        {
            MainMessage = "Failures were encountered during code gen template registration. Some template sources will be disabled.";
            // Each failure string the registrar returned becomes its own additional message,
            // appended after any already present.
            AdditionalMessages.AddRange(registrationFailures);
        }

        return !failuresFound;
    }

    private void ChangeView(AvailableViews newMode)
    {
        CurrentView = newMode;
    }

    /// <summary>
    /// RegisteringTemplates is 0, so CurrentView starts there on construction.
    /// </summary>
    public enum AvailableViews : byte
    {
        RegisteringTemplates = 0,
        ShowRegistrationFailures
    }
}
