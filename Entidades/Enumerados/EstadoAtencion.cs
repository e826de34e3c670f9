/*
 * Attention states numbered from one, so a default zero value matches no named state.
 */
namespace Entidades.Enumerados
{
    public enum EstadoAtencion
    {
        Creada = 1,
        Gestionada = 2,
        Terminada = 3
    }
}
