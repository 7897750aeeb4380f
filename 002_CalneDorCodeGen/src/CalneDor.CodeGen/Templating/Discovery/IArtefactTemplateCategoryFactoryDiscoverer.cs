/*
 * Returns the template category definition factories found by one discovery strategy.
 */
using System.Collections.Generic;


namespace CalneDor.CodeGen.Templating.Discovery
{
    public interface IArtefactTemplateCategoryFactoryDiscoverer
    {
        IReadOnlyList<IArtefactTemplateCategoryDefinitionFactory> GetDefinitionFactories();
    }
}
