/*
 * Runs the injected AppConfigurationManager's Initialise through a CSLA command and reports
 * whether it completed. Initialise creates the command locally with no state and executes it
 * synchronously. Any exception from loading the configuration is swallowed and reported as Success
 * false, so callers get no detail about the failure.
 */
using System;
using Csla;
using Csla.Rules.CommonRules;
using Csla.Rules;
using System.ComponentModel;


namespace CalneDor.Core.Configuration
{
  [global::System.Serializable()]
  public class AppConfigurationInitialiser : CommandBase<AppConfigurationInitialiser>
  {
    public static readonly PropertyInfo<bool> _successProperty = RegisterProperty<bool>(c => c.Success);
    public bool Success
    {
      get { return ReadProperty(_successProperty); }
      private set { LoadProperty(_successProperty, value); }
    }

    public static bool Initialise()
    {
      return DataPortal.Execute<AppConfigurationInitialiser>(DataPortal.Create<AppConfigurationInitialiser>()).Success;
    }

    [EditorBrowsable(EditorBrowsableState.Never)]
    public static void AddObjectAuthorizationRules()
    {
      // Execution requires the Users role.
      BusinessRules.AddRule(typeof(AppConfigurationInitialiser), new IsInRole(AuthorizationActions.EditObject, "Users"));
    }

    [Create]
    [RunLocal]
    private void DataPortal_Create()
    {
    }

    [Execute]
    protected void DataPortal_Execute([global::Csla.Inject]AppConfigurationManager configurationManager)
    {
      // A missing manager throws rather than giving false, because this check sits outside the
      // try.
      if (configurationManager == null)
      {
        throw new ArgumentNullException("configurationManager");
      }

      try
      {
        configurationManager.Initialise();
        Success = true;
      }
      catch (Exception)
      {
        Success = false;
      }
    }

  }
}
