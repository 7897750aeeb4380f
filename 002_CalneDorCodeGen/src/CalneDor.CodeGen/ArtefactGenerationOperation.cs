/*
 * Carries everything needed to generate one artefact: identifiers, the resolved artefact, template
 * name and text, language code, output path and encoding, and named helper types.
 */
using System;
using System.Collections.Generic;
using CalneDor.Core;
using CalneDor.Core.CodeGen;

namespace CalneDor.CodeGen
{
    public class ArtefactGenerationOperation
    {
        /// <summary>
        /// Filled in after construction, when every operation of a design version receives that
        /// version's coding standard.
        /// </summary>
        public int CodingStandardId { get; set; }

        public int ArtefactId { get; set; }
        public Artefact Artefact { get; set; }

        public int ArtefactTemplateId { get; set; }
        public string ArtefactTemplateName { get; set; }
        public string ArtefactTemplateText { get; set; }

        public string PrimaryGenerationLanguageCode { get; set; }

        public string OutputPath { get; set; }
        public OutputEncodings OutputEncoding { get; set; }

        /// <summary>
        /// Only the class can replace the dictionary; callers add entries to the instance created
        /// here.
        /// </summary>
        public IDictionary<string, Type> CustomHelperTypes { get; private set; } = new Dictionary<string, Type>();
    }
}
