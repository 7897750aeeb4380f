/*
 * Interchange shape of an artefact template category; unlike the set template category, its
 * strings default to null.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;

    [Serializable]
    internal class ArtefactTemplateCategoryV1
    {
        public string CategoryCode { get; set; }

        public string CategoryName { get; set; }

        public string ParentCategoryCode { get; set; }

        public int Sequence { get; set; }
    }
}
