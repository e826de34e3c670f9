/*
 * Maps person rows between the context's Modelo.Persona entities and the Entidades.Persona objects
 * that callers use. The listing filters, orders by latest update first, counts every match and
 * then returns one page of summary objects. Lookup by document finds the row and then reloads it
 * by id with its related rows, so both lookups build the same detailed object. Insert and update
 * copy trimmed names and document number and stamp the audit fields from the caller's date and
 * user, saving immediately.
 */
using Modelo;
using Entidades;
using Microsoft.EntityFrameworkCore;

namespace Repositorio
{
    public class RepositorioPersona : RepositorioBase, IRepositorioPersona
    {
        public RepositorioPersona(ApplicationDbContext context) : base(context)
        {
        }

        /// <summary>
        /// numeroPagina is 1-based: page 3 with tamañoPagina 20 skips 40 rows and takes the next
        /// 20. An empty filter string switches off its condition, so a filter with every field
        /// empty lists all persons.
        /// </summary>
        public List<Entidades.Persona> ObtenerPersonas(FiltroConsultaPersonas filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros)
        {
            // Name parts match as lowercase substrings, so a filter of "gar" matches a surname
            // "Garzón". The document number must match exactly.
            var consulta = context.Personas.Where(p => (p.primerapellido.ToLower().Contains(filtro.PrimerApellido.ToLower()) || filtro.PrimerApellido == "") &&
                                                       (p.segundoapellido.ToLower().Contains(filtro.SegundoApellido.ToLower()) || filtro.SegundoApellido == "") &&
                                                       (p.primernombre.ToLower().Contains(filtro.PrimerNombre.ToLower()) || filtro.PrimerNombre == "") &&
                                                       (p.segundonombre.ToLower().Contains(filtro.SegundoNombre.ToLower()) || filtro.SegundoNombre == "") &&
                                                       (p.numerodocumento == filtro.Documento || filtro.Documento == ""))
                                                .OrderByDescending(s => s.fechaactualizacion);

            // Count runs on the filtered query before paging, so numeroRegistros is the total
            // number of matches and not the size of the page.
            numeroRegistros = consulta.Count();

            // The projection fills only the summary fields: TipoDocumento carries just its name,
            // with Id left at its default, and birth date, contact data and city stay unset.
            return consulta.Skip((numeroPagina - 1) * tamañoPagina)
                           .Take(tamañoPagina)
                  .Select(p => new Entidades.Persona
                  {
                      IdPersona = p.idpersona,
                      TipoDocumento = new Entidades.Maestro()
                      {
                          Nombre = p.TipoDocumento.nombre,
                      },
                      PrimerApellido = p.primerapellido,
                      SegundoApellido = p.segundoapellido,
                      PrimerNombre = p.primernombre,
                      SegundoNombre = p.segundonombre,
                      NumeroDocumento = p.numerodocumento   
                   })
                  .ToList();
        }

        /// <summary>
        /// Matches on the trimmed document number alone, whatever the document type, and takes the
        /// first match. It delegates to the id overload so both lookups return the same fully
        /// populated object, or null when no row matches.
        /// </summary>
        public Entidades.Persona ObtenerPersona(string numeroDocumento)
        {
            Modelo.Persona p = context.Personas.FirstOrDefault(p => p.numerodocumento == numeroDocumento.Trim());

            if (p == null)
            {
                return null;
            }

            // This costs a second query but reuses the detailed mapping, with related rows loaded.
            return ObtenerPersona(p.idpersona);
        }
        public Entidades.Persona ObtenerPersona(long id)
        {
            // The includes bring in document type, sex, city and department in this query, so that
            // the navigation properties read below are available.
            Modelo.Persona p = context.Personas
                                        .Include(e => e.Ciudad)
                                           .Include(e => e.Ciudad.Departamento)
                                        .Include(e => e.Sexo)
                                        .Include(e => e.TipoDocumento)
                                        .FirstOrDefault(p => p.idpersona == id);

            if (p == null)
            {
                return null;
            }

            Entidades.Persona persona = new Entidades.Persona
            {
                IdPersona = p.idpersona,
                PrimerApellido = p.primerapellido,
                PrimerNombre = p.primernombre,
                SegundoNombre = p.segundonombre,
                SegundoApellido = p.segundoapellido,
                NumeroDocumento = p.numerodocumento,
                FechaNacimiento = p.fechanacimiento,
                TipoDocumento = new Entidades.Maestro()
                {
                    Id = p.idtipodocumento,
                    Nombre = p.TipoDocumento.nombre
                },
                Sexo = new Entidades.Sexo()
                {
                    Id = p.idsexo,
                    Nombre = p.Sexo.nombre
                },
                Celular = p.celular,
                CorreoElectronico = p.correoelectronico,
                Direccion = p.direccion
            };

            // City is optional: a null idciudad leaves persona.Ciudad null. Otherwise the city and
            // its department are both copied from the included rows.
            if (p.idciudad.HasValue)
            {
                persona.Ciudad = new Entidades.Ciudad
                {
                    Id = p.idciudad.Value,
                    Nombre = p.Ciudad.nombre,
                    Departamento = new Entidades.Departamento
                    {
                        Id = p.Ciudad.iddepartamento,
                        Nombre = p.Ciudad.Departamento.nombre,
                    }
                };
            }

            return persona;
        }
        /// <summary>
        /// Names and document number are trimmed, while email, phone and address are stored as
        /// given. Creation and update stamps both take persona.Fecha and persona.Usuario, so a new
        /// row starts with equal creation and update values, and a missing city maps to a null
        /// idciudad.
        /// </summary>
        public void IngresarPersona(Entidades.Persona persona)
        {
            Modelo.Persona p = new Modelo.Persona
            {
                primerapellido = persona.PrimerApellido.Trim(),
                segundoapellido = persona.SegundoApellido.Trim(),
                primernombre = persona.PrimerNombre.Trim(),
                segundonombre= persona.SegundoNombre.Trim(),
                idtipodocumento = persona.TipoDocumento.Id,
                numerodocumento = persona.NumeroDocumento.Trim(),
                fechanacimiento = persona.FechaNacimiento,
                idsexo = persona.Sexo.Id,
                correoelectronico = persona.CorreoElectronico,
                celular = persona.Celular,
                direccion = persona.Direccion,
                idciudad = persona.Ciudad?.Id,
                fechacreacion = persona.Fecha,
                idusuariocreacion = persona.Usuario.IdUsuario,
                fechaactualizacion = persona.Fecha,
                idusuarioactualizacion = persona.Usuario.IdUsuario,
            };

            context.Personas.Add(p);

            context.SaveChanges();

            // After SaveChanges the key generated by the database is on p. Copying it back gives
            // the caller's object its new IdPersona.
            persona.IdPersona = p.idpersona;
        }
        /// <summary>
        /// Expects a row with persona.IdPersona. Every editable field is overwritten, including the
        /// document type and number. Creation stamps are left alone and only the update date and
        /// user are restamped, and the single SaveChanges writes the tracked changes.
        /// </summary>
        public void ActualizarPersona(Entidades.Persona persona)
        {
            Modelo.Persona p = context.Personas.FirstOrDefault(p => p.idpersona == persona.IdPersona);
            p.primerapellido = persona.PrimerApellido.Trim();
            p.segundoapellido = persona.SegundoApellido.Trim();
            p.primernombre = persona.PrimerNombre.Trim();
            p.segundonombre =  persona.SegundoNombre.Trim();
            p.idtipodocumento = persona.TipoDocumento.Id;
            p.numerodocumento = persona.NumeroDocumento.Trim();
            p.fechanacimiento = persona.FechaNacimiento;
            p.idsexo = persona.Sexo.Id;
            p.correoelectronico = persona.CorreoElectronico;
            p.celular = persona.Celular;
            p.direccion = persona.Direccion;
            // A null Ciudad clears the stored city.
            p.idciudad = persona.Ciudad?.Id;
            p.fechaactualizacion = persona.Fecha;
            p.idusuarioactualizacion = persona.Usuario.IdUsuario;

            context.SaveChanges();
        }
    }
}
