/*
 * JSON form of one batch member property override; both strings start empty, not null.
 */
namespace CalneDor.CodeGen.Templating.Interchange.Contracts.JSON
{
    using System;

    [Serializable]
    internal class ArtefactSetTemplateBatchMemberPropertyOverrideV1
    {
        public string PropertyName { get; set; } = string.Empty;

        public string DefaultValueTemplate { get; set; } = string.Empty;
    }
}
