/*
 * Implements the Panas questionnaire service by forwarding every call unchanged to the injected
 * IRepositorioCuestionarioPanas. As a result, all persistence, validation and error behaviour
 * comes from that repository. The class keeps no state beyond the repository reference set in the
 * constructor and imposes no call order of its own.
 */
using Entidades;
using Repositorio;
namespace Servicios
{
	public class ServicioCuestionarioPanas : IServicioCuestionarioPanas
    {
        /// <summary>
        /// Set once in the constructor and only read afterwards; every method relies on it.
        /// </summary>
        private IRepositorioCuestionarioPanas repositorioCuestionarioPanas;

        public ServicioCuestionarioPanas(IRepositorioCuestionarioPanas repositorioCuestionarioPanas)
        {
            this.repositorioCuestionarioPanas = repositorioCuestionarioPanas;
        }
        public void ActualizarCuestionarioPanas(EscalaPersona escala)
        {
            repositorioCuestionarioPanas.ActualizarCuestionarioPanas(escala);
        }

        public void IngresarCuestionarioPanas(EscalaPersona escala)
        {
            repositorioCuestionarioPanas.IngresarCuestionarioPanas(escala);
        }

        public EscalaPersona ObtenerCuestionarioPanas(long id)
        {
          return repositorioCuestionarioPanas.ObtenerCuestionarioPanas(id);
        }

        public List<EscalaPersona> ObtenerCuestionariosPanas(FiltroConsultaEscalas filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros)
        {
            // The out parameter is passed straight through, so numeroRegistros holds whatever the
            // repository assigns.
            return repositorioCuestionarioPanas.ObtenerCuestionariosPanas(filtro, numeroPagina, tamañoPagina, out numeroRegistros);
        }

        public void TerminarAtencionCuestionarioPanas(EscalaPersona escala)
        {
            // Adds nothing to the repository call; the effect of ending an attention is defined
            // entirely there.
            repositorioCuestionarioPanas.TerminarAtencionCuestionarioPanas(escala);
        }
    }
}
