/*
 * Returns the set-template category definition factories found by one discovery strategy.
 */
using System.Collections.Generic;


namespace CalneDor.CodeGen.Templating.Discovery
{
    public interface IArtefactSetTemplateCategoryFactoryDiscoverer
    {
        IReadOnlyList<IArtefactSetTemplateCategoryDefinitionFactory> GetDefinitionFactories();
    }
}
