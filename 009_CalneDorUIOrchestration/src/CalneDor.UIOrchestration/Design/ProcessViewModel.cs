/*
 * Backs the processing page for the current design version. InitialiseAsync reads a summary that
 * decides whether code generation is offered and which status name is shown. DocumentAsync writes
 * a .docx to the temp folder and tries to open it, and GenerateAsync asks the generation manager
 * for artefacts. Both long actions put a single "Processing ..." line in Messages and then replace
 * it with their outcome.
 */
using System.Diagnostics;
using CalneDor.Core.Design;
using CalneDor.CodeGen;
using CalneDor.DocGen.Core;
using Microsoft.Extensions.Logging;

namespace CalneDor.UIOrchestration.Design
{
    public class ProcessViewModel
    {
        private readonly DesignState _designState;
        private readonly IDesignVersionGenerationManager _generationManager;
        private readonly DocumentGenerator _documentGenerator;
        private readonly ILogger<ProcessViewModel> _logger;
        private readonly INavigator _navigator;

        public IList<string> Messages { get; private set; } = new List<string>();

        public string DesignVersionStatusName { get; private set; } = "";
        
        public ProcessViewModel(
            DesignState designState,
            IDesignVersionGenerationManager generationManager,
            DocumentGenerator documentGenerator,
            ILogger<ProcessViewModel> logger,
            INavigator navigator)
        {
            _designState = designState;
            _generationManager = generationManager;
            _documentGenerator = documentGenerator;
            _logger = logger;
            _navigator = navigator;
        }

        /// <summary>
        /// False, with an empty status name, until InitialiseAsync has run.
        /// </summary>
        public bool CodeGenerationDisabled { get; private set; }
        public async Task InitialiseAsync()
        {
            var dvInfo = await DesignVersionSummaryInfo_LoadAsync(_designState.DesignVersionId);
            // Stored inverted: true when the summary reports that code cannot be generated.
            CodeGenerationDisabled = !dvInfo.CanGenerateCode;
            DesignVersionStatusName = dvInfo.DesignVersionStatusName;
        }

        public async Task DocumentAsync()
        {
            var path = string.Empty;
            var msg = string.Empty;

            Messages.Clear();
            Messages.Add("Processing ...");

            try
            {
                path = Path.GetTempPath();
                // The name uses local time to the second, as two-digit year, month, day, hour,
                // minute and second. A run produces Design_ followed by twelve digits in the temp
                // folder.
                path = Path.Combine(path, $"Design_{DateTime.Now:yyMMddHHmmss}.docx");
                
                await _documentGenerator.GenerateDocument(_designState.DesignVersionId, path);
                msg = $"Successfully created document at {path}";

                try
                {
                    // UseShellExecute lets the operating system open the .docx with its associated
                    // application. Without it, Process.Start would try to run the file as a
                    // program.
                    var process = new Process
                    {
                        StartInfo = new ProcessStartInfo(path)
                        {
                            UseShellExecute = true
                        }
                    };
                    process.Start();
                }
                catch (Exception)
                {
                    // Opening the document is best effort; the file has been created regardless.
                }
            }
            catch (Exception ex)
            {
                // Any failure while building the path or generating the document is logged and
                // turned into the message. Opening has its own catch, so a failure to open never
                // replaces the success message.
                _logger.LogError(ex, "Error in document generation");
                msg = "Error during document generation: " + ex.Message;
            }

            // Clears the placeholder, so Messages ends with exactly one line, either success or
            // error.
            Messages.Clear();
            Messages.Add(msg);
        }

        public Task UpdateStatusAsync()
        {
            _navigator.NavigateTo("/design/updatestatus");
            return Task.CompletedTask;
        }

        public async Task GenerateAsync()
        {
            Messages.Clear();
            Messages.Add("Processing ...");

            // Each string the manager returns becomes one message line. An empty result leaves
            // Messages empty.
            var r = await _generationManager.GenerateArtefactsAsync(_designState.DesignVersionId);

            Messages.Clear();
            foreach (var m in r)
            {
                Messages.Add(m);
            }
        }

        public void Cancel()
        {
            _navigator.NavigateTo("/home");
        }

        #region Virtual Methods (for unit test mocking etc)

        /// <summary>
        /// This protected virtual method wraps the static summary load, so a subclass can supply
        /// its own summary.
        /// </summary>
        protected virtual async Task<DesignVersionSummaryInfo> DesignVersionSummaryInfo_LoadAsync(
            int designVersionId)
        {
            return await DesignVersionSummaryInfo.GetDesignVersionSummaryInfoAsync(designVersionId);
        }

        #endregion
    }
} 
