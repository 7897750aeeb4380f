/*
 * Interchange shape of a set template property; its strings default to null, all except the
 * validation rules.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;

    [Serializable]
    internal class ArtefactSetTemplatePropertyV1
    {
        public string PropertyName { get; set; }

        public string PropertyFriendlyName { get; set; }

        public string PropertyDescription { get; set; }

        public string DefaultValueTemplate { get; set; }

        public string ArtefactSetTemplatePropertyEditorTypeCode { get; set; }

        /// <summary>
        /// Objects built without setting this field carry an empty validation rules element.
        /// </summary>
        public string ValidationRulesXML { get; set; } = "<ValidationRules />";

        public int Sequence { get; set; }
    }
}
