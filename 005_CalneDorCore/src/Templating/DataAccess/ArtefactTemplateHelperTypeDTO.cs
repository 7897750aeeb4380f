/*
 * Carries one helper type of a template source. It holds the source's identifier together with its
 * code, plus the helper type's own code, known-as name and full type name, and who created and
 * last changed it and when.
 */
using System;

namespace CalneDor.Core.Templating.DataAccess
{
    [Serializable]
    public class ArtefactTemplateHelperTypeDTO
    {
        public int ArtefactTemplateHelperTypeId { get; set; }

        public int CodeGenTemplateSourceId { get; set; }

        public string CodeGenTemplateSourceCode { get; set; }

        public string ArtefactTemplateHelperTypeCode { get; set; }

        public string ArtefactTemplateHelperTypeKnownAsName { get; set; }

        public string ArtefactTemplateHelperTypeFullTypeName { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
