/*
 * Returns the set-template definition factories located by a discovery strategy.
 */
using System.Collections.Generic;


namespace CalneDor.CodeGen.Templating.Discovery
{
    public interface IArtefactSetTemplateFactoryDiscoverer
    {
        IReadOnlyList<IArtefactSetTemplateDefinitionFactory> GetDefinitionFactories();
    }
}
