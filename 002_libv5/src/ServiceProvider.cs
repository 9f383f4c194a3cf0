/*
 * Type-keyed registry behind ServiceManager, storing one object per Type in a dictionary.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;

namespace Snippets
{
    [DebuggerStepThrough]
    internal class ServiceProvider {
        internal void AddService(Type type, object service) {
            // The first registration for a type wins; later ones are dropped without error.
            if (_services.ContainsKey(type)) {
                return;
            }
            _services.Add(type, service);
        }

        internal void ClearServices() {
            _services.Clear();
        }

        internal bool RemoveService(Type type) {
            return _services.Remove(type);
        }

        public object GetService(Type serviceType) {
            object service;
            // On a miss TryGetValue leaves service null, which is returned.
            _services.TryGetValue(serviceType, out service);
            return service;
        }

        readonly Dictionary<Type, object> _services = new Dictionary<Type, object>();
    }

    
}
