/*
 * Holds one grouping entry: a category definition with its numeric id, a display name and full
 * name, and a list of set template definitions.
 */
namespace CalneDor.CodeGen.Templating.Export
{
    using System;
    using System.Collections.Generic;

    using Csla;

    using CalneDor.CodeGen.Contracts.TemplateSources;

    [Serializable]
    public class ArtefactSetTemplateBundleItem
    {
        public ArtefactSetTemplateCategoryDefinition CategoryDefinition { get; set; }

        public int CategoryId { get; set; }

        /// <summary>
        /// The list starts empty and its setter is private, so callers fill it in place rather than
        /// replace it.
        /// </summary>
        public List<ArtefactSetTemplateDefinition> ArtefactSetTemplates { get; private set; } = new List<ArtefactSetTemplateDefinition>();

        public string ItemName { get; set; }

        public string ItemFullName { get; set; }
    }
}
