using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using Microsoft.Extensions.DependencyInjection;

namespace CalneDor.BaseUtils.ServiceDiscovery
{
    /// <summary>
    /// Finds the concrete classes of an assembly and registers them, scoped, with a service collection.
    /// </summary>
    public class DiscoverServices
    {
        private readonly Assembly _assembly;
        private Func<Type, bool> _filter = type => true;
        private bool _asSimilarlyNamedInterface;

        private DiscoverServices(Assembly assembly)
        {
            _assembly = assembly;
        }

        /// <summary>
        /// Discover the classes of the assembly that makes this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static DiscoverServices FromThisAssembly()
        {
            return new DiscoverServices(Assembly.GetCallingAssembly());
        }

        public DiscoverServices Where(Func<Type, bool> filter)
        {
            _filter = filter;
            return this;
        }

        /// <summary>
        /// Register each class as the interface named after it, so class Name as service IName.
        /// </summary>
        public DiscoverServices AsSimilarlyNamedInterface()
        {
            _asSimilarlyNamedInterface = true;
            return this;
        }

        public void AndRegisterTo(IServiceCollection services)
        {
            foreach (var type in DiscoverTypes())
            {
                var serviceType = _asSimilarlyNamedInterface ? type.GetInterface("I" + type.Name) : type;

                services.AddScoped(serviceType, type);
            }
        }

        private IEnumerable<Type> DiscoverTypes()
        {
            return _assembly.GetTypes()
                .Where(type => type.IsClass && !type.IsAbstract && !type.IsNested && !type.IsGenericTypeDefinition)
                .Where(_filter);
        }
    }
}
