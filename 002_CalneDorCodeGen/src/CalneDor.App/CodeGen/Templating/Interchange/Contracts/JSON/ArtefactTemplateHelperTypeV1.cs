/*
 * Interchange shape of a helper type: a code, a known-as name and a full type name, all defaulting
 * to null.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;

    [Serializable]
    internal class ArtefactTemplateHelperTypeV1
    {
        public string ArtefactTemplateHelperTypeCode { get; set; }

        public string ArtefactTemplateHelperTypeKnownAsName { get; set; }

        public string ArtefactTemplateHelperTypeFullTypeName { get; set; }
    }
}
