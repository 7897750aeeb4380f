/*
 * Interchange link from an artefact template to a helper type, held as two codes.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;

    using Csla;

    [Serializable]
    public class ArtefactTemplateHelperV1
    {
        public string CodeGenTemplateSourceCode { get; set; }

        public string ArtefactTemplateHelperTypeCode { get; set; }
    }
}
