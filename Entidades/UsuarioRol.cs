/*
 * Links a Usuario to one role, held as a Maestro rather than the Rol enum.
 */
namespace Entidades
{
    public class UsuarioRol
    {
        public Usuario Usuario { get; set; }
        public Maestro Rol { get; set; }
    }
}
