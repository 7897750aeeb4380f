/*
 * Records, through the CSLA data portal, that an artefact was generated and by whom. RecordAsync
 * first creates the command locally, which captures the artefact id and the current user's
 * identity name. It then executes the command, which builds a DTO stamped with the time and passes
 * it to an injected repository. Success is set only after the repository call returns, so an
 * exception from the repository propagates to the caller instead of yielding false.
 */
using System;
using Csla;
using Csla.Rules.CommonRules;
using Csla.Rules;
using System.ComponentModel;
using System.Threading.Tasks;
using CalneDor.Core.CodeGen.DataAccess;

namespace CalneDor.Core.CodeGen
{
  [global::System.Serializable()]
  public class ArtefactGenerationRecorder : CommandBase<ArtefactGenerationRecorder>
  {
    public static readonly PropertyInfo<int> _artefactIdProperty = RegisterProperty<int>(c => c.ArtefactId);
    public static readonly PropertyInfo<string?> _generatedByProperty = RegisterProperty<string?>(c => c.GeneratedBy);
    public static readonly PropertyInfo<bool> _successProperty = RegisterProperty<bool>(c => c.Success);
    
    public int ArtefactId
    {
      get { return ReadProperty(_artefactIdProperty); }
      set { LoadProperty(_artefactIdProperty, value); }
    }

    public string? GeneratedBy
    {
      get { return ReadProperty(_generatedByProperty); }
      set { LoadProperty(_generatedByProperty, value); }
    }

    public bool Success
    {
      get { return ReadProperty(_successProperty); }
      private set { LoadProperty(_successProperty, value); }
    }
    
    public static async Task<bool> RecordAsync(int artefactId)
    {
      return (await DataPortal.ExecuteAsync(await DataPortal.CreateAsync<ArtefactGenerationRecorder>(artefactId))).Success;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Only callers in the Users role may execute this command.
      BusinessRules.AddRule(typeof(ArtefactGenerationRecorder), new IsInRole(AuthorizationActions.EditObject, "Users"));
    }

    [Create]
    [RunLocal]
    private void DataPortal_Create(int artefactId)
    {
      ArtefactId = artefactId;
      // GeneratedBy is null when there is no current user or the user has no identity.
      GeneratedBy = Csla.ApplicationContext.User?.Identity?.Name;
    }

    [Execute]
    protected async Task DataPortal_ExecuteAsync([Csla.Inject]IArtefactGenerationRecorderRepository repository)
    {
      if (repository == null)
      {
        throw new ArgumentNullException("repository");
      }

      var recorderDTO = new ArtefactGenerationRecorderDTO();

      recorderDTO.ArtefactId = ArtefactId;
      // DateTime.Now gives the local time of whichever machine runs the execute step.
      recorderDTO.GeneratedAt = DateTime.Now;
      recorderDTO.GeneratedBy = GeneratedBy;

      await repository.RecordAsync(recorderDTO);

      Success = true;
    }

  }
}
