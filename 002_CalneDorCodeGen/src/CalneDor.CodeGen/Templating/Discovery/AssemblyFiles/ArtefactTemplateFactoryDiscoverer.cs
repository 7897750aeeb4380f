/*
 * Reflects over the assembly held since construction and instantiates each concrete implementer of
 * IArtefactTemplateDefinitionFactory, returning them as a fresh list per call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace CalneDor.CodeGen.Templating.Discovery.AssemblyFiles
{
    public class ArtefactTemplateFactoryDiscoverer : IArtefactTemplateFactoryDiscoverer
    {
        private readonly Assembly _sourceAssembly;

        public ArtefactTemplateFactoryDiscoverer(Assembly sourceAssembly)
        {
            _sourceAssembly = sourceAssembly;
        }

        public IReadOnlyList<IArtefactTemplateDefinitionFactory> GetDefinitionFactories()
        {
            // An assembly with no implementers yields an empty list, not null.
            IEnumerable<Type> instantiatableTypes = _sourceAssembly.GetTypes().Where(t => !t.IsAbstract && !t.IsInterface && typeof(IArtefactTemplateDefinitionFactory).IsAssignableFrom(t));

            IArtefactTemplateDefinitionFactory fact;
            var result = new List<IArtefactTemplateDefinitionFactory>(100);

            foreach (Type type in instantiatableTypes)
            {
                // Requires a public parameterless constructor on each matching type; otherwise
                // CreateInstance throws.
                fact = Activator.CreateInstance(type) as IArtefactTemplateDefinitionFactory;

                if (fact != null)
                {
                    result.Add(fact);
                }
            }

            return result;
        }
    }
}
