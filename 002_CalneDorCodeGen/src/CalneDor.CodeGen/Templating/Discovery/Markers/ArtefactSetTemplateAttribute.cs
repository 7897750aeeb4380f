using System;

namespace CalneDor.CodeGen.Templating.Discovery
{
    /// <summary>
    /// Marks a class that is an artefact set template; discovery itself goes by the interface the class implements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ArtefactSetTemplateAttribute : Attribute
    {
    }
}
