/*
 * Returns the helper-type definition factories found by one discovery strategy.
 */
using System.Collections.Generic;


namespace CalneDor.CodeGen.Templating.Discovery
{
    public interface IArtefactTemplateHelperTypeFactoryDiscoverer
    {
        IReadOnlyList<IArtefactTemplateHelperTypeDefinitionFactory> GetDefinitionFactories();
    }
}
