using System;

namespace CalneDor.Core.Templating.DataAccess
{
    /// <summary>
    /// Data transport object to act as bridge between database table and CSLA object to load and update artefact template summary info.
    /// </summary>
    [Serializable]
    public class ArtefactTemplateSummaryInfoDTO
    {
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update artefact template id.
        /// </summary>
        public Int32 ArtefactTemplateId { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update template prmiary generation language code.
        /// </summary>
        public String PrimaryGenerationLanguageCode { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update output encoding.
        /// </summary>
        public OutputEncodings OutputEncoding { get; set; }
    }
}
