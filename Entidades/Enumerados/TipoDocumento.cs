/*
 * Identity document kinds numbered one through nine. Persona stores its document type as a
 * Maestro, not as this enum.
 */
namespace Entidades.Enumerados
{
    public enum TipoDocumento
    {
        CedulaCiudadania = 1,
        NIT = 2,
        RegistroCivil = 3,
        TarjetaIdentidad = 4,
        CedulaExtranjeria = 5,
        Pasaporte = 6,
        AdultoSinIdentificacion = 7,
        MenorSinIdentificación = 8,
        PermisoEspecial = 9
    }
}
