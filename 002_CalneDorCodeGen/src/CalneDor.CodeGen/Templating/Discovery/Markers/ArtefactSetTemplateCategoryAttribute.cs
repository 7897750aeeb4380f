using System;

namespace CalneDor.CodeGen.Templating.Discovery
{
    /// <summary>
    /// Marks a class that is an artefact set template category; discovery itself goes by the interface the class implements.
    /// </summary>
    [AttributeUsage(AttributeTargets.Class)]
    public class ArtefactSetTemplateCategoryAttribute : Attribute
    {
    }
}
