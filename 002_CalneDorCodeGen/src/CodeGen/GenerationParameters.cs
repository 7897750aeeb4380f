using System;
using System.Collections.Generic;
using CalneDor.Core;
using CalneDor.Core.CodeGen;

namespace CalneDor.CodeGen
{
    /// <summary>
    /// What a template is rendered from; its member names are the names templates use.
    /// </summary>
    public class GenerationParameters
    {
        public Artefact Artefact { get; set; }
        public GenerationContext GenerationContext { get; set; }
        public IDictionary<string, Type> CustomHelperTypes { get; } = new Dictionary<string, Type>();
    }
}
