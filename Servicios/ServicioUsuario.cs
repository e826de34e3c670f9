/*
 * Provides user operations as a thin layer over IRepositorioUsuario: each method forwards its
 * arguments and returns the repository's result unchanged. The class holds no state besides that
 * repository. The name-existence checks and the write operations are therefore separate repository
 * calls, and nothing here ties a check to the insert or update that follows it.
 */
using Entidades;
using Repositorio;

namespace Servicios
{
	public class ServicioUsuario : IServicioUsuario
    {
        /// <summary>
        /// Assigned only in the constructor and read by every method.
        /// </summary>
        private IRepositorioUsuario repositorioUsuario;

        public ServicioUsuario(IRepositorioUsuario repositorioUsuario)
        {
            this.repositorioUsuario = repositorioUsuario;
        }
        public void ActualizarUsuario(Usuario usuario)
        {
            repositorioUsuario.ActualizarUsuario(usuario);
        }
        public void EliminarUsuario(long idUsuario)
        {
            // Deletion is by id only; whether an unknown id fails or is ignored depends on the
            // repository.
            repositorioUsuario.EliminarUsuario(idUsuario);
        }
        public void IngresarUsuario(Usuario usuario)
        {
            repositorioUsuario.IngresarUsuario(usuario);
        }
        public Usuario ObtenerUsuario(long id)
        {
          return repositorioUsuario.ObtenerUsuario(id);
        }

        public Usuario ObtenerUsuario(string login)
        {
            return repositorioUsuario.ObtenerUsuario(login);
        }

        public List<Usuario> ObtenerUsuarios(FiltroConsultaUsuarios filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros)
        {
            return repositorioUsuario.ObtenerUsuarios(filtro, numeroPagina, tamañoPagina, out numeroRegistros);
        }

        public bool UsuarioActualizacionExiste(string nombreUsuario, long idUsuario)
        {
            // Passes both the name and the id through; how the id changes the existence answer is
            // decided in the repository.
            return repositorioUsuario.UsuarioActualizacionExiste(nombreUsuario, idUsuario);
        }

        public bool UsuarioExiste(string nombreUsuario)
        {
            return repositorioUsuario.UsuarioExiste(nombreUsuario);
        }
    }
}
