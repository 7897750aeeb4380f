/*
 * Holds one template category ready for export: its id, normalised name, backslash-terminated full
 * path from the root, converted definition, and the templates filed directly under it together
 * with their text.
 */
using System;
using System.Collections.Generic;
using CalneDor.CodeGen.Contracts.TemplateSources;
using CalneDor.CodeGen.Templating.Interchange;

namespace CalneDor.CodeGen.Templating.Export
{
    [Serializable]
    public class ArtefactTemplateBundleItem
    {
        #region Properties

        public int CategoryId { get; set; }

        public string ItemName { get; set; }

        public string ItemFullName { get; set; }

        public ArtefactTemplateCategoryDefinition CategoryDefinition { get; set; }

        public IList<ArtefactTemplateAndTextDefinition> ArtefactTemplates { get; private set; } = new List<ArtefactTemplateAndTextDefinition>();

        #endregion
    }
}
