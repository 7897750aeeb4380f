/*
 * Interchange shape of an artefact template property, with defaults for friendly name, default
 * value, editor type and validation rules.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;

    using Csla;

    [Serializable]
    internal class ArtefactTemplatePropertyV1
    {
        public string PropertyName { get; set; }

        public string PropertyFriendlyName { get; set; } = string.Empty;

        public string PropertyDescription { get; set; }

        public string DefaultValueTemplate { get; set; } = string.Empty;

        /// <summary>
        /// An object built without setting this field gets the TEXTBOX editor type code.
        /// </summary>
        public string EditorTypeCode { get; set; } = "TEXTBOX";

        public string ValidationRulesXML { get; set; } = "<ValidationRules />";
    }
}
