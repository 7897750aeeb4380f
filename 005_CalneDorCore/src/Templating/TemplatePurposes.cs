/*
 * Serializable byte-backed purpose values. ArtefactTemplates is another name for Any (0), and
 * CreatingArtefacts is another name for Design (1).
 */
namespace CalneDor.Core.Templating
{
    using System;

    [Serializable()]
    public enum TemplatePurposes : byte
    {
        Any = 0,
        Design = 1,

        ArtefactTemplates = Any,
        CreatingArtefacts = Design
    }
}
