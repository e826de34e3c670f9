/*
 * Declares the storage contract for questionnaire records held as EscalaPersona: a filtered
 * listing by page that also reports the total match count, lookup by id, insert, update, and a
 * call to end the attention.
 */
using Entidades;

namespace Repositorio
{
    public interface IRepositorioCuestionarioPanas
    {
        List<Entidades.EscalaPersona> ObtenerCuestionariosPanas(FiltroConsultaEscalas filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros);
        Entidades.EscalaPersona ObtenerCuestionarioPanas(long id);
        void IngresarCuestionarioPanas(Entidades.EscalaPersona escala);
        void ActualizarCuestionarioPanas(Entidades.EscalaPersona escala);
        void TerminarAtencionCuestionarioPanas(Entidades.EscalaPersona escala);
    }
}
