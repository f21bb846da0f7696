/*
 * Builds the MAUI app on App, registers this assembly's marked concrete classes in its service
 * container, then runs ApplicationLayerBuilder.Init before building the container.
 */
using CYTADOR.EQTR.DependencyInjection;
using Microsoft.Extensions.DependencyInjection;

namespace CYTADOR.EQTR.Mobile
{
    public static class MauiProgram
    {
        public static MauiApp CreateMauiApp()
        {
            var builder = MauiApp.CreateBuilder();
            builder.UseMauiApp<App>();

            // Every class that carries a dependency marker is registered against each of its
            // interfaces, with the lifetime that its marker names.
            var markers = new[] { typeof(ITransientDependency), typeof(ISingletonDependency) };
            foreach (var type in typeof(MauiProgram).Assembly.GetTypes().Where(t => t.IsClass && !t.IsAbstract))
            {
                var interfaces = type.GetInterfaces();
                // A class that carries both markers becomes a singleton, because that check comes
                // first.
                var lifetime = interfaces.Contains(typeof(ISingletonDependency)) ? ServiceLifetime.Singleton
                    : interfaces.Contains(typeof(ITransientDependency)) ? ServiceLifetime.Transient
                    : (ServiceLifetime?)null;
                if (lifetime is null)
                {
                    continue;
                }

                // The markers themselves are dropped, and each remaining interface gets its own
                // descriptor, so a singleton class with two interfaces yields one instance per
                // interface.
                foreach (var service in interfaces.Except(markers))
                {
                    builder.Services.Add(new ServiceDescriptor(service, type, lifetime.Value));
                }
            }

            ApplicationLayerBuilder.Init();
            return builder.Build();
        }
    }
}
