using System.Text.Json;

namespace CalneDor.CodeGen.Templating.Interchange
{
    /// <summary>
    /// Reads and writes the JSON form of template definitions in an interchange archive.
    /// </summary>
    internal static class JSONDefinitionSerialiser
    {
        private static readonly JsonSerializerOptions _options = new JsonSerializerOptions { WriteIndented = true };

        public static string Serialise<T>(T definition)
        {
            return JsonSerializer.Serialize(definition, _options);
        }

        public static T Deserialise<T>(string definitionText)
        {
            return JsonSerializer.Deserialize<T>(definitionText, _options);
        }
    }
}
