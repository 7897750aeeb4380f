/*
 * Carries one naming template of a language configuration: a code that identifies it and the
 * template's text, with creation and update stamps.
 */
using System;

namespace CalneDor.Core.Languages.DataAccess
{
    [Serializable]
    public class NamingTemplateDTO
    {
        public int NamingTemplateId { get; set; }

        public int LanguageConfigurationId { get; set; }

        public string NamingTemplateCode { get; set; }

        public string NamingTemplateText { get; set; }

        public DateTime CreatedAt { get; set; }

        public string CreatedBy { get; set; }

        public DateTime UpdatedAt { get; set; }

        public string UpdatedBy { get; set; }
    }
}
