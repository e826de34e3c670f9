/*
 * Exposes Persona operations by delegating each call directly to the injected IRepositorioPersona,
 * with no added checks or transformation. Lookups come in two overloads, chosen at compile time by
 * whether the caller passes a long id or a string document number.
 */
using Entidades;
using Repositorio;

namespace Servicios
{
	public class ServicioPersona : IServicioPersona
    {
        private IRepositorioPersona repositorioPersona;

        public ServicioPersona(IRepositorioPersona repositorioPersona)
        {
            this.repositorioPersona = repositorioPersona;
        }
        public void ActualizarPersona(Persona persona)
        {
            repositorioPersona.ActualizarPersona(persona);
        }
        public void IngresarPersona(Persona persona)
        {
            repositorioPersona.IngresarPersona(persona);
        }

        public Persona ObtenerPersona(long id)
        {
            return repositorioPersona.ObtenerPersona(id);
        }

        /// <summary>
        /// Overload choice depends on the argument type: ObtenerPersona(5) picks the id version,
        /// while ObtenerPersona("5") picks this one.
        /// </summary>
        public Persona ObtenerPersona(string numeroDocumento)
        {
            return repositorioPersona.ObtenerPersona(numeroDocumento);
        }

        public List<Persona> ObtenerPersonas(FiltroConsultaPersonas filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros)
        {
            // numeroPagina and tamañoPagina are forwarded without range checks, so the repository
            // decides how they are read.
            return repositorioPersona.ObtenerPersonas(filtro, numeroPagina, tamañoPagina, out numeroRegistros);
        }
    }
}
