/*
 * Serves master-data lookups by returning the repository's lists as they are, with no caching,
 * filtering or sorting added here. Each call invokes IRepositorioMaestro again, so repeated
 * lookups always reach the repository.
 */
using Entidades;
using Repositorio;

namespace Servicios
{
	public class ServicioMaestro : IServicioMaestro
    {
        /// <summary>
        /// Assigned only in the constructor and shared by every lookup method.
        /// </summary>
        private IRepositorioMaestro repositorioMaestro;

        public ServicioMaestro(IRepositorioMaestro repositorioMaestro)
        {
            this.repositorioMaestro = repositorioMaestro;
        }
        public List<Ciudad> ObtenerCiudades(int idDepartamento)
        {
            // idDepartamento is not checked here, so an unknown id yields whatever the repository
            // returns for it.
            return repositorioMaestro.ObtenerCiudades(idDepartamento);
        }

        public List<Departamento> ObtenerDepartamentos()
        {
            return repositorioMaestro.ObtenerDepartamentos();
        }

        public List<Maestro> ObtenerRoles()
        {
            return repositorioMaestro.ObtenerRoles();
        }

        public List<Sexo> ObtenerSexos()
        {
            return repositorioMaestro.ObtenerSexos();
        }

        public List<Maestro> ObtenerTiposDocumento()
        {
            return repositorioMaestro.ObtenerTiposDocumento();  
        }
    }
}
