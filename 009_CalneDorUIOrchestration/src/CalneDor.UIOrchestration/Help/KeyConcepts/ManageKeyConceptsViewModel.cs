/*
 * Drives a help wizard through nine fixed screens, keeping a step index into a step list and
 * exposing the current screen and button captions for a view to bind. InitialiseAsync must run
 * first: it picks the captions and the exit route from whether the introduction has been seen,
 * then shows the first step. BackAsync and NextAsync move the index only within bounds, and every
 * move goes through ChangeView, which refreshes the captions and raises OnViewChanged.
 * CompleteAsync records the introduction as seen when needed and then navigates away.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using CalneDor.Core.Configuration;
using CalneDor.UIOrchestration.Helpers;

namespace CalneDor.UIOrchestration.Help.KeyConcepts
{
    public class ManageKeyConceptsViewModel
    {
        public enum AvailableViews : byte
        {
            Loading = 0,
            Design = 1,
            System = 2,
            Artefact = 3,
            DataStructure = 4,
            ArtefactTemplate = 5,
            ArtefactSetTemplate = 6,
            TemplateSource = 7,
            Generation = 8,
            Completion = 9
        }

        #region Attributes

        private readonly INavigator _navigator;
        private readonly AppConfigurationManager _configurationManager;
        private int _stepNumber;

        /// <summary>
        /// Loading is never in this list, so IsLoaded stays true once InitialiseAsync has run;
        /// _stepNumber ranges from 0 to 8 over these nine entries.
        /// </summary>
        private readonly IList<AvailableViews> _steps = GetWizardSteps();
        private string _completionRoute = "/help/home";
        #endregion

        #region Constructors

        public ManageKeyConceptsViewModel(INavigator navigator, AppConfigurationManager configurationManager)
        {
            _navigator = navigator;
            _configurationManager = configurationManager;
        }

        #endregion

        #region Public Properties

        public Action? OnViewChanged { get; set; }

        public bool IsLoaded => CurrentView != AvailableViews.Loading;

        /// <summary>
        /// Property to specify which screen is currently in use
        /// </summary>
        public AvailableViews CurrentView { get; private set; }

        public string NextButtonText { get; private set; } = "Next";
        public string CompleteButtonText { get; private set; } = "Back to Menu";

        #endregion

        #region Public Methods

        public Task InitialiseAsync()
        {
            if (!_configurationManager.HasSeenIntroduction())
            {
                CompleteButtonText = "Skip";
                _completionRoute = "/home";
            }

            _stepNumber = 0;
            // Design is _steps[0], which keeps CurrentView matched to _stepNumber 0.
            ChangeView(AvailableViews.Design);
            return Task.CompletedTask;
        }


        public Task BackAsync()
        {
            if (_stepNumber > 0)
            {
                _stepNumber--;
                ChangeView(_steps[_stepNumber]);
            }
            return Task.CompletedTask;
        }

        public Task NextAsync()
        {
            // With nine steps the index stops at 8, so at Completion a further call changes
            // nothing, and the Finish caption alone does not leave the wizard.
            if (_stepNumber < _steps.Count - 1)
            {
                _stepNumber++;
                ChangeView(_steps[_stepNumber]);
            }

            return Task.CompletedTask;
        }

        public async Task CompleteAsync()
        {
            // Checked again here so that completion is recorded only while the flag is still
            // unset.
            if (!_configurationManager.HasSeenIntroduction())
            {
                await _configurationManager.RecordIntroductionCompletionAsync();
            }
            _navigator.NavigateTo(_completionRoute);
        }

        #endregion

        #region Private Methods

        private void ChangeView(AvailableViews newMode)
        {
            CurrentView = newMode;
            SetButtonStatuses();
            OnViewChanged?.Invoke();
        }

        private void SetButtonStatuses()
        {
            // Example: at index 7 (Generation), 7 < 8 gives Next; at index 8 (Completion) the test
            // fails and the caption becomes Finish.
            if (_stepNumber < _steps.Count - 1)
            {
                NextButtonText = "Next";
                return;
            }

            NextButtonText = "Finish";
        }

        private static IList<AvailableViews> GetWizardSteps()
        {

            return new List<AvailableViews>()
            {
                AvailableViews.Design,
                AvailableViews.System,
                AvailableViews.Artefact,
                AvailableViews.DataStructure,
                AvailableViews.ArtefactTemplate,
                AvailableViews.ArtefactSetTemplate,
                AvailableViews.TemplateSource,
                AvailableViews.Generation,
                AvailableViews.Completion
            };
        }
        #endregion
    }
}
