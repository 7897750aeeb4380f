/*
 * Finds every non-abstract, non-interface type in the supplied assembly that implements
 * IArtefactSetTemplateDefinitionFactory. It instantiates each one with Activator.CreateInstance
 * and returns the instances in the order reflection yields them. Nothing is cached between calls.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace CalneDor.CodeGen.Templating.Discovery.AssemblyFiles
{
    public class ArtefactSetTemplateFactoryDiscoverer : IArtefactSetTemplateFactoryDiscoverer
    {
        private readonly Assembly _sourceAssembly;

        public ArtefactSetTemplateFactoryDiscoverer(Assembly sourceAssembly)
        {
            _sourceAssembly = sourceAssembly;
        }

        public IReadOnlyList<IArtefactSetTemplateDefinitionFactory> GetDefinitionFactories()
        {
            IEnumerable<Type> instantiatableTypes = _sourceAssembly.GetTypes().Where(t => !t.IsAbstract && !t.IsInterface && typeof(IArtefactSetTemplateDefinitionFactory).IsAssignableFrom(t));

            IArtefactSetTemplateDefinitionFactory fact;
            // 100 is only the starting capacity; the list grows past it as needed.
            var result = new List<IArtefactSetTemplateDefinitionFactory>(100);

            foreach (Type type in instantiatableTypes)
            {
                // An exception from a factory's constructor arrives wrapped in
                // TargetInvocationException and aborts the whole scan.
                fact = Activator.CreateInstance(type) as IArtefactSetTemplateDefinitionFactory;

                if (fact != null)
                {
                    result.Add(fact);
                }
            }

            return result;
        }
    }
}
