using System;

namespace CalneDor.Core.Templating.DataAccess
{
    /// <summary>
    /// Data transport object to act as bridge between database table and CSLA object to load and update artefact template.
    /// </summary>
    [Serializable]
    public class ArtefactTemplateDTO
    {
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update artefact template id.
        /// </summary>
        public Int32 ArtefactTemplateId { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update codeGen template source id.
        /// </summary>
        public Int32 CodeGenTemplateSourceId { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update codeGen template source code.
        /// </summary>
        public String CodeGenTemplateSourceCode { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update artefact template code.
        /// </summary>
        public String ArtefactTemplateCode { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update artefact template name.
        /// </summary>
        public String ArtefactTemplateName { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update artefact template description.
        /// </summary>
        public String ArtefactTemplateDescription { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update artefact type.
        /// </summary>
        public ArtefactTypes ArtefactType { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update requires data structure flag.
        /// </summary>
        public Boolean RequiresDataStructure { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update generation template path.
        /// </summary>
        public String GenerationTemplatePath { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update documentation template path.
        /// </summary>
        public String DocumentationTemplatePath { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update template prmiary generation language code.
        /// </summary>
        public String PrimaryGenerationLanguageCode { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update artefact name template.
        /// </summary>
        public String ArtefactNameTemplate { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update artefact summary template.
        /// </summary>
        public String ArtefactSummaryTemplate { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update output naming template.
        /// </summary>
        public String OutputNamingTemplate { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update output encoding.
        /// </summary>
        public OutputEncodings OutputEncoding { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update artefact template category id.
        /// </summary>
        public Int32 ArtefactTemplateCategoryId { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update is active flag.
        /// </summary>
        public Boolean IsActive { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update is enabled flag.
        /// </summary>
        public Boolean IsEnabled { get; set; }
        /// <summary>
        /// Data transport object to act as bridge between database table and CSLA object to load and update sequence number.
        /// </summary>
        public Int32 Sequence { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update created at stamp.
        /// </summary>
        public DateTime CreatedAt { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update created by user.
        /// </summary>
        public String CreatedBy { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update updated at stamp.
        /// </summary>
        public DateTime UpdatedAt { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update updated by user.
        /// </summary>
        public String UpdatedBy { get; set; }
    }
}
