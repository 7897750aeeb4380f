/*
 * Discovers the concrete types in the held assembly that implement
 * IArtefactTemplateHelperTypeDefinitionFactory and returns a newly created instance of each. Every
 * call rescans the assembly, and nothing is remembered between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace CalneDor.CodeGen.Templating.Discovery.AssemblyFiles
{
    public class ArtefactTemplateHelperTypeFactoryDiscoverer : IArtefactTemplateHelperTypeFactoryDiscoverer
    {
        private readonly Assembly _sourceAssembly;

        public ArtefactTemplateHelperTypeFactoryDiscoverer(Assembly sourceAssembly)
        {
            _sourceAssembly = sourceAssembly;
        }

        public IReadOnlyList<IArtefactTemplateHelperTypeDefinitionFactory> GetDefinitionFactories()
        {
            IEnumerable<Type> instantiatableTypes = _sourceAssembly.GetTypes().Where(t => !t.IsAbstract && !t.IsInterface && typeof(IArtefactTemplateHelperTypeDefinitionFactory).IsAssignableFrom(t));

            IArtefactTemplateHelperTypeDefinitionFactory fact;
            // 25 is just an initial capacity, not a limit on how many are returned.
            var result = new List<IArtefactTemplateHelperTypeDefinitionFactory>(25);

            foreach (Type type in instantiatableTypes)
            {
                // Each type needs a public parameterless constructor, or CreateInstance throws and
                // the scan ends.
                fact = Activator.CreateInstance(type) as IArtefactTemplateHelperTypeDefinitionFactory;

                if (fact != null)
                {
                    result.Add(fact);
                }
            }

            return result;
        }
    }
}
