/*
 * Interchange shape of a set template category, with strings defaulting to empty so an unset
 * parent code is empty and not null.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;

    [Serializable]
    internal class ArtefactSetTemplateCategoryV1
    {
        public string CategoryCode { get; set; } = string.Empty;

        public string CategoryName { get; set; } = string.Empty;

        public string ParentCategoryCode { get; set; } = string.Empty;

        public int Sequence { get; set; }
    }
}
