/*
 * Declares lookups of reference lists: the cities of one department, plus departments, roles,
 * sexes and document types.
 */
using Entidades;

namespace Repositorio
{
    public interface IRepositorioMaestro
    {
        List<Ciudad> ObtenerCiudades(int idDepartamento);
        List<Departamento> ObtenerDepartamentos();
        List<Maestro> ObtenerRoles();
        List<Sexo> ObtenerSexos();
        List<Maestro> ObtenerTiposDocumento();
    }
}
