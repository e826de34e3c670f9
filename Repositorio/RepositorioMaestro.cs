/*
 * Serves lookup lists for forms: document types, sexes, departments, the cities of one department,
 * and roles. Each list is sorted by name and reduced to id and name pairs.
 */
using Entidades;
using Entidades.Enumerados;

namespace Repositorio
{
    public class RepositorioMaestro : RepositorioBase, IRepositorioMaestro
    {
        public RepositorioMaestro(ApplicationDbContext context) : base(context)
        {
        }

        public List<Maestro> ObtenerTiposDocumento()
        {
            // The NIT document type is left out of this list.
            var documentos = context.TiposDocumento
                .Where(t => t.idtipodocumento != (int)TipoDocumento.NIT)
                .OrderBy(d => d.nombre).Select(d => new Maestro
                {
                    Id = d.idtipodocumento,
                    Nombre = d.nombre
                }).ToList();

            return documentos;
        }

        public List<Sexo> ObtenerSexos()
        {
            var sexos = context.Sexos.OrderBy(d => d.nombre).Select(d => new Sexo { 
                Id = d.idsexo,
                Nombre = d.nombre
            }).ToList();

            return sexos;
        }

        public List<Ciudad> ObtenerCiudades(int idDepartamento)
        {
            // An unknown department id yields an empty list, not an error.
            var ciudades = context.Ciudades
                .Where(c => c.iddepartamento == idDepartamento)
                .OrderBy(c => c.nombre).Select(c => new Ciudad
                {
                    Id = c.idciudad,
                    Nombre = c.nombre
                }).ToList();

            return ciudades;
        }
        public List<Departamento> ObtenerDepartamentos()
        {
            var departamentos = context.Departamentos.OrderBy(d => d.nombre).Select(d => new Departamento
            {
                Id = d.iddepartamento,
                Nombre = d.nombre
            }).ToList();

            return departamentos;
        }

        public List<Maestro> ObtenerRoles()
        {
            // Roles come back as plain Maestro id and name pairs.
            var roles = context.Roles.OrderBy(d => d.nombre).Select(d => new Maestro
            {
                Id = d.idrol,
                Nombre = d.nombre
            }).ToList();

            return roles;
        }
    }
}
