namespace CalneDor.Persistence.MSSQL.DataAccess.Initialisation
{
    /// <summary>
    /// Converts between the manifest name of an embedded upgrade script and the reference recorded in the upgrade history.
    /// </summary>
    internal static class UpgradeReferenceConverter
    {
        private const string ScriptPrefix = "CalneDor.Persistence.MSSQL.DataAccess.Initialisation.Scripts.";
        private const string ScriptSuffix = ".sql";

        public static string ToUpgradeReference(string scriptResourceName)
        {
            return scriptResourceName.Substring(ScriptPrefix.Length, scriptResourceName.Length - ScriptPrefix.Length - ScriptSuffix.Length);
        }

        public static string ToScriptResourceName(string upgradeReference)
        {
            return ScriptPrefix + upgradeReference + ScriptSuffix;
        }
    }
}
