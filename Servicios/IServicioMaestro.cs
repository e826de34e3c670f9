/*
 * Declares read-only lookups of master data: cities of one department, departments, roles, sexes
 * and document types.
 */
using Entidades;

namespace Servicios
{
	public interface IServicioMaestro
    {
        List<Ciudad> ObtenerCiudades(int idDepartamento);
        List<Departamento> ObtenerDepartamentos();
        List<Maestro> ObtenerRoles();
        List<Sexo> ObtenerSexos();
        List<Maestro> ObtenerTiposDocumento();
    }
}
