using System.Collections.Generic;
using Entidades;

namespace Repositorio
{
    /// <summary>
    /// Interfaz que define las operaciones de acceso a datos de <see cref="Usuario"/>.
    /// </summary>
    public interface IRepositorioUsuario
    {
        /// <summary>
        /// Ingresa un nuevo usuario en la base de datos.
        /// </summary>
        /// <param name="usuario">Información del usuario.</param>
        void IngresarUsuario(Usuario usuario);

        /// <summary>
        /// Realiza el proceso de actualización de un usuario.
        /// </summary>
        /// <param name="usuario">Información del usuario a actualizar.</param>
        void ActualizarUsuario(Usuario usuario);

        /// <summary>
        /// Verifica si ya existe otro usuario con el mismo nombre.
        /// </summary>
        /// <param name="nombreUsuario">Nombre de usuario.</param>
        /// <param name="idUsuario">Identificador del usuario que se actualiza.</param>
        /// <returns><see langword="true"/> si ya existe el usuario, o <see langword="false"/> en caso contrario.</returns>
        bool UsuarioActualizacionExiste(string nombreUsuario, long idUsuario);

        /// <summary>
        /// Verifica si ya existe otro usuario con el mismo nombre.
        /// </summary>
        /// <param name="nombreUsuario">Nombre de usuario.</param>
        /// <returns><see langword="true"/> si ya existe el usuario, o <see langword="false"/> en caso contrario.</returns>
        bool UsuarioExiste(string nombreUsuario);

        /// <summary>
        /// Obtiene la información del usuario cuyo identificador corresponde al especificado.
        /// </summary>
        /// <param name="idUsuario">Identificador del usuario a consultar.</param>
        /// <returns>Registro del usuario consultado.</returns>
        Usuario ObtenerUsuario(long idUsuario);

        /// <summary>
        /// Obtiene la información del usuario con el nombre de usuario correspondiente al especificado.
        /// </summary>
        /// <param name="login">Nombre de usuario.</param>
        /// <returns>Registro del usuario consultado.</returns>
        Usuario ObtenerUsuario(string login);

        /// <summary>
        /// Realiza el proceso de eliminación de un usuario.
        /// </summary>
        /// <param name="idUsuario">Identificador del usuario a eliminar.</param>
        void EliminarUsuario(long idUsuario);

        /// <summary>
        /// Obtiene la lista de usuarios que corresponden a los criterios de búsqueda ingresados.
        /// </summary>
        /// <param name="filtro">Objeto con los criterios de búsqueda.</param>
        /// <param name="numeroPagina">Número de página a retornar.</param>
        /// <param name="tamañoPagina">Cantidad de registros a retornar.</param>
        /// <param name="numeroRegistros">Total de registros en la base de datos.</param>
        /// <returns>Lista de Usuarios.</returns>
        List<Usuario> ObtenerUsuarios(Entidades.FiltroConsultaUsuarios filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros);
    }
}
