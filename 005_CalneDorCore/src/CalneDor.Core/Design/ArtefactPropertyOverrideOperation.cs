namespace CalneDor.Core.Design
{
    /// <summary>
    /// Any value in the ArtefactProperty can be overridden. 
    /// Typically the DefaultValueTemplate property is the only one we want to change. 
    /// This class holds the name of the property we wish to override 
    /// and the new default value template replacing whatever else is set on that ArtefactTemplateProperty.
    /// </summary>
    public class ArtefactPropertyOverrideOperation
    {
        /// <summary>
        /// Required name of the ArtefactTemplateProperty being overriden.
        /// </summary>
        public string PropertyName { get; set; }

        /// <summary>
        /// This is the new default value template for the ArtefactTemplateProperty. 
        /// This will override what is already in the template, or what is in any override entries.
        /// </summary>
        public string DefaultValueTemplate { get; set; }
    }
}
