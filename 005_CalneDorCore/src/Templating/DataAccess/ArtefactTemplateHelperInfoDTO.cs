/*
 * A read view of one helper of an artefact template that carries codes and names instead of the
 * helper type's identifier: the source code, the helper type's code, its known-as name and its
 * full type name, with no audit stamps.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactTemplateHelperInfoDTO
    {
        public int ArtefactTemplateHelperId { get; set; }

        public int ArtefactTemplateId { get; set; }

        public string CodeGenTemplateSourceCode { get; set; }

        public string ArtefactTemplateHelperTypeCode { get; set; }

        public string ArtefactTemplateHelperTypeKnownAsName { get; set; }

        public string ArtefactTemplateHelperTypeFullTypeName { get; set; }
    }
}
