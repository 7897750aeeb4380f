/*
 * Collects an instance of every concrete type in the held assembly that implements
 * IArtefactTemplateCategoryDefinitionFactory, each created via its parameterless constructor. A
 * new list and new instances are produced on every call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace CalneDor.CodeGen.Templating.Discovery.AssemblyFiles
{
    public class ArtefactTemplateCategoryFactoryDiscoverer : IArtefactTemplateCategoryFactoryDiscoverer
    {
        private readonly Assembly _sourceAssembly;

        public ArtefactTemplateCategoryFactoryDiscoverer(Assembly sourceAssembly)
        {
            _sourceAssembly = sourceAssembly;
        }

        public IReadOnlyList<IArtefactTemplateCategoryDefinitionFactory> GetDefinitionFactories()
        {
            // Structs pass this filter too, since they are neither abstract nor interfaces.
            IEnumerable<Type> instantiatableTypes = _sourceAssembly.GetTypes().Where(t => !t.IsAbstract && !t.IsInterface && typeof(IArtefactTemplateCategoryDefinitionFactory).IsAssignableFrom(t));

            IArtefactTemplateCategoryDefinitionFactory fact;
            var result = new List<IArtefactTemplateCategoryDefinitionFactory>(100);

            foreach (Type type in instantiatableTypes)
            {
                // A constructor that throws stops the scan, and no partial list is returned.
                fact = Activator.CreateInstance(type) as IArtefactTemplateCategoryDefinitionFactory;

                if (fact != null)
                {
                    result.Add(fact);
                }
            }

            return result;
        }
    }
}
