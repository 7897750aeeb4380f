/*
 * Scans the assembly given at construction for concrete classes and structs that implement
 * IArtefactSetTemplateCategoryDefinitionFactory. It creates one instance of each through its
 * parameterless constructor and returns them as a list. Every call rescans the assembly and
 * creates fresh instances.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;


namespace CalneDor.CodeGen.Templating.Discovery.AssemblyFiles
{
    public class ArtefactSetTemplateCategoryFactoryDiscoverer : IArtefactSetTemplateCategoryFactoryDiscoverer
    {
        private readonly Assembly _sourceAssembly;

        public ArtefactSetTemplateCategoryFactoryDiscoverer(Assembly sourceAssembly)
        {
            _sourceAssembly = sourceAssembly;
        }

        public IReadOnlyList<IArtefactSetTemplateCategoryDefinitionFactory> GetDefinitionFactories()
        {
            // GetTypes throws ReflectionTypeLoadException if any type in the assembly fails to
            // load. A matching type without a public parameterless constructor makes
            // CreateInstance throw.
            IEnumerable<Type> instantiatableTypes = _sourceAssembly.GetTypes().Where(t => !t.IsAbstract && !t.IsInterface && typeof(IArtefactSetTemplateCategoryDefinitionFactory).IsAssignableFrom(t));

            IArtefactSetTemplateCategoryDefinitionFactory fact;
            var result = new List<IArtefactSetTemplateCategoryDefinitionFactory>(100);

            foreach (Type type in instantiatableTypes)
            {
                fact = Activator.CreateInstance(type) as IArtefactSetTemplateCategoryDefinitionFactory;

                if (fact != null)
                {
                    result.Add(fact);
                }
            }

            return result;
        }
    }
}
