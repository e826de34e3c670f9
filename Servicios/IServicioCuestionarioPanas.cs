/*
 * Declares the service contract for Panas questionnaires held as EscalaPersona: filtered paged
 * listing, lookup by id, insert, update and ending an attention.
 */
using Entidades;

namespace Servicios
{
	public interface IServicioCuestionarioPanas
    {
        /// <summary>
        /// numeroRegistros is an out parameter, so callers receive it together with the page.
        /// </summary>
        List<EscalaPersona> ObtenerCuestionariosPanas(FiltroConsultaEscalas filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros);
        EscalaPersona ObtenerCuestionarioPanas(long id);
        void IngresarCuestionarioPanas(EscalaPersona escala);
        void ActualizarCuestionarioPanas(EscalaPersona escala);
        void TerminarAtencionCuestionarioPanas(EscalaPersona escala);
    }
}
