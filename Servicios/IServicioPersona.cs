/*
 * Declares the Persona service contract: filtered paged search, insert, update, and lookup by
 * numeric id or document number.
 */
using Entidades;
namespace Servicios
{
	public interface IServicioPersona
    {
        List<Persona> ObtenerPersonas(FiltroConsultaPersonas filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros);
        Persona ObtenerPersona(long id);

        void IngresarPersona(Persona persona);
        void ActualizarPersona(Persona persona);
        /// <summary>
        /// Overloads ObtenerPersona(long); a string argument selects this lookup.
        /// </summary>
        Persona ObtenerPersona(string numeroDocumento);
    }
}
