using System;

namespace CalneDor.Core.Templating.DataAccess
{
    /// <summary>
    /// Data transport object to act as bridge between database table and CSLA object to load and update codegen source pat and artefact template.
    /// </summary>
    [Serializable]
    public class ArtefactTemplateAndSourceDTO
    {
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update artefact template id.
        /// </summary>
        public Int32 ArtefactTemplateId { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update generation template path.
        /// </summary>
        public String GenerationTemplatePath { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update codeGen template source id.
        /// </summary>
        public Int32 CodeGenTemplateSourceId { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update codeGen template source type id.
        /// </summary>
        public Int16 CodeGenTemplateSourceTypeId { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update codeGen template source path.
        /// </summary>
        public String CodeGenTemplateSourcePath { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update codeGen template source sub path.
        /// </summary>
        public String CodeGenTemplateSourceSubPath { get; set; }
        /// <summary>
        /// Data transport property to act as bridge between database table and CSLA object to load and update is enabled field.
        /// </summary>
        public Boolean IsEnabled { get; set; }
    }
}
