/*
 * Declares the Usuario service contract: create, update, delete, lookup by id or login, filtered
 * paged listing and two name-existence checks.
 */
using Entidades;
namespace Servicios
{
	public interface IServicioUsuario
    {
        void IngresarUsuario(Usuario usuario);
        void ActualizarUsuario(Usuario usuario);
        /// <summary>
        /// Unlike UsuarioExiste, this also takes a user id; how that id affects the answer is left
        /// to the implementation.
        /// </summary>
        bool UsuarioActualizacionExiste(string nombreUsuario, long idUsuario);
        bool UsuarioExiste(string nombreUsuario);
        Usuario ObtenerUsuario(long idUsuario);
        Usuario ObtenerUsuario(string login);
        void EliminarUsuario(long idUsuario);
        List<Usuario> ObtenerUsuarios(FiltroConsultaUsuarios filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros);
    }
}
