/*
 * Static front over one shared ServiceProvider, keyed by the type argument T rather than the
 * object's runtime type.
 */
using System.Diagnostics;

namespace Snippets
{
    public static class ServiceManager {
        private static ServiceProvider globalServices { get; set; }
        
        static ServiceManager() {
            globalServices = new ServiceProvider();
        }

        [DebuggerStepThrough]
        public static void AddService<T>(T service) {
            globalServices.AddService(typeof(T), service);
        }

        public static void ClearServices() {
            globalServices.ClearServices();
        }

        [DebuggerStepThrough]
        public static T GetService<T>(bool throwOnNotFound = false) {
            // A missing entry yields null, which is returned unless throwOnNotFound asks for
            // ServiceUnavailableException.
            var service = (T)globalServices.GetService(typeof(T));

            if (throwOnNotFound && service == null) {
                throw new ServiceUnavailableException(typeof(T));
            }

            return service;
        }
    }
}
