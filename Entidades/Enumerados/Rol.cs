/*
 * User roles numbered from one, so a default zero value matches neither role.
 */
namespace Entidades.Enumerados
{
    public enum Rol
    {
        Administrador = 1,
        Usuario = 2
    }
}
