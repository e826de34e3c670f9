/*
 * Registers the data and application layers in the dependency injection container. The database
 * context uses PostgreSQL through Npgsql, with the connection string named eMoodCheckConnection,
 * and lives once per scope. Each service and repository pair is transient, so a new instance is
 * created on every resolution. Any of them that takes the context gets the current scope's single
 * instance.
 */
using Microsoft.EntityFrameworkCore;
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.DependencyInjection;
using Repositorio;
using Servicios;

namespace Api.Helpers
{
    public static class ServiceRegistrations
    {
        public static void AddInfrastructureLayer(this IServiceCollection services, IConfiguration configuration) 
        {
            services.AddDbContext<ApplicationDbContext>(options =>
            options.UseNpgsql(
                configuration.GetConnectionString("eMoodCheckConnection"))
            , ServiceLifetime.Scoped);

            services.AddTransient<IServicioUsuario, ServicioUsuario>();
            services.AddTransient<IRepositorioUsuario, RepositorioUsuario>();

            services.AddTransient<IServicioMaestro, ServicioMaestro>();
            services.AddTransient<IRepositorioMaestro, RepositorioMaestro>();

            services.AddTransient<IServicioPersona, ServicioPersona>();
            services.AddTransient<IRepositorioPersona, RepositorioPersona>();

            services.AddTransient<IServicioCuestionarioPanas, ServicioCuestionarioPanas>();
            services.AddTransient<IRepositorioCuestionarioPanas, RepositorioCuestionarioPanas>();
        }
    }
}
