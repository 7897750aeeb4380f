/*
 * Returns the template definition factories located by a discovery strategy.
 */
using System.Collections.Generic;


namespace CalneDor.CodeGen.Templating.Discovery
{
    public interface IArtefactTemplateFactoryDiscoverer
    {
        IReadOnlyList<IArtefactTemplateDefinitionFactory> GetDefinitionFactories();
    }
}
