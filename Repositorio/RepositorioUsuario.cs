/*
 * Stores application users through the context; each user is linked to one person row and to a set
 * of role rows. Creating a user first reuses or creates the person identified by document type and
 * number, then adds the user row and syncs roles. Updating edits the linked person, then the user,
 * then the roles, and deleting removes role rows before the user row. Reads map users with their
 * person, optional city and role ids into Entidades objects, and two existence checks test whether
 * a username is taken. GuardarRoles is the shared last step and needs the user's id to exist
 * already.
 */
using Entidades;
using Microsoft.EntityFrameworkCore;

using Modelo;

namespace Repositorio
{
    public class RepositorioUsuario : RepositorioBase, IRepositorioUsuario
    {
        public RepositorioUsuario(ApplicationDbContext context) : base(context)
        {
        }

        /// <summary>
        /// Expects a user row with usuario.IdUsuario that has a linked person. Saves in three
        /// stages, each with its own SaveChanges: person fields, then user fields, then roles
        /// through GuardarRoles.
        /// </summary>
        public void ActualizarUsuario(Entidades.Usuario usuario)
        {
            Modelo.Usuario u = context.Usuarios.Include(u => u.Persona).FirstOrDefault(p => p.idusuario == usuario.IdUsuario);
            // The person is reached through the included navigation, so this edits the person row
            // already linked to the user, even when the document number changes.
            Modelo.Persona p = u.Persona;
            p.primerapellido = usuario.Persona.PrimerApellido.Trim();
            p.segundoapellido = usuario.Persona.SegundoApellido.Trim();
            p.primernombre = usuario.Persona.PrimerNombre.Trim();
            p.segundonombre = usuario.Persona.SegundoNombre.Trim();
            p.idtipodocumento = usuario.Persona.TipoDocumento.Id;
            p.numerodocumento = usuario.Persona.NumeroDocumento.Trim();
            p.fechanacimiento = usuario.Persona.FechaNacimiento;
            p.idsexo = usuario.Persona.Sexo.Id;
            p.direccion = usuario.Persona.Direccion;
            p.idciudad = usuario.Persona.Ciudad?.Id;
            p.correoelectronico = usuario.Persona.CorreoElectronico;
            p.fechaactualizacion = usuario.Fecha;
            // The update is stamped with the acting user in UsuarioActualizacion, not with the
            // user being edited.
            p.idusuarioactualizacion = usuario.UsuarioActualizacion.IdUsuario;
            context.SaveChanges();

            u.nombreusuario = usuario.NombreUsuario;
            // A null or empty Clave keeps the stored password. Any other value replaces it as
            // given.
            if (!string.IsNullOrEmpty(usuario.Clave))
            {
                u.clave = usuario.Clave;
            }
            u.activo = usuario.Activo;
            u.fechaactualizacion = usuario.Fecha;
            u.idusuarioactualizacion = usuario.UsuarioActualizacion.IdUsuario;
            context.SaveChanges();

            // Roles are synced last, so the stored set ends up matching usuario.UsuariosRol.
            GuardarRoles(usuario.IdUsuario, usuario.UsuariosRol);
        }

        /// <summary>
        /// Role rows refer to the user through idusuario, so they are removed and saved before the
        /// user row itself.
        /// </summary>
        public void EliminarUsuario(long idUsuario)
        {
            var usuariosrol = context.UsuariosRol.Where(p => p.idusuario == idUsuario);
            context.UsuariosRol.RemoveRange(usuariosrol);
            context.SaveChanges();

            var usuario = context.Usuarios.FirstOrDefault(p => p.idusuario == idUsuario);
            context.Usuarios.Remove(usuario);
            context.SaveChanges();
        }
        /// <summary>
        /// True when a user with a different id already has this name. This lets an edited user
        /// keep its own name without counting as a clash. The comparison is plain equality in the
        /// query, so its case handling follows the database collation.
        /// </summary>
        public bool UsuarioActualizacionExiste(string nombreUsuario, long idUsuario)
        {
            return context.Usuarios.FirstOrDefault(p => p.nombreusuario == nombreUsuario && p.idusuario != idUsuario) != null;
        }
        /// <summary>
        /// The same check for a new user, where there is no id yet to exclude.
        /// </summary>
        public bool UsuarioExiste(string nombreUsuario)
        {
            return context.Usuarios.FirstOrDefault(p => p.nombreusuario == nombreUsuario) != null;
        }
        /// <summary>
        /// A person is identified by the pair of document type and trimmed document number. An
        /// existing person is reused and overwritten with the submitted data; otherwise a new one
        /// is created. Either way usuario.Persona.IdPersona is set before the user row refers to
        /// it.
        /// </summary>
        public void IngresarUsuario(Entidades.Usuario usuario)
        {
            Modelo.Persona p = context.Personas.FirstOrDefault(p => p.idtipodocumento == usuario.Persona.TipoDocumento.Id && p.numerodocumento == usuario.Persona.NumeroDocumento.Trim());

            if (p == null)
            {
                // A new person gets creation and update stamps from usuario.Fecha and the acting
                // user in UsuarioActualizacion.
                p = new Modelo.Persona
                {
                    primerapellido = usuario.Persona.PrimerApellido.Trim(),
                    segundoapellido = usuario.Persona.SegundoApellido.Trim(),
                    primernombre = usuario.Persona.PrimerNombre.Trim(),
                    segundonombre = usuario.Persona.SegundoNombre.Trim(),
                    idtipodocumento = usuario.Persona.TipoDocumento.Id,
                    numerodocumento = usuario.Persona.NumeroDocumento.Trim(),
                    fechanacimiento = usuario.Persona.FechaNacimiento,
                    idsexo = usuario.Persona.Sexo.Id,
                    direccion = usuario.Persona.Direccion,
                    idciudad = usuario.Persona.Ciudad?.Id,
                    correoelectronico = usuario.Persona.CorreoElectronico,
                    fechacreacion = usuario.Fecha,
                    idusuariocreacion = usuario.UsuarioActualizacion.IdUsuario,
                    fechaactualizacion = usuario.Fecha,
                    idusuarioactualizacion = usuario.UsuarioActualizacion.IdUsuario
                };
                context.Personas.Add(p);
                // Saving here produces the generated idpersona that the user row below needs.
                context.SaveChanges();
                usuario.Persona.IdPersona = p.idpersona;
            }
            else
            {
                // For an existing person the creation stamps are kept, and only the data and the
                // update stamps change.
                p.primerapellido = usuario.Persona.PrimerApellido.Trim();
                p.segundoapellido = usuario.Persona.SegundoApellido.Trim();
                p.primernombre = usuario.Persona.PrimerNombre.Trim();
                p.segundonombre = usuario.Persona.SegundoNombre.Trim();
                p.idtipodocumento = usuario.Persona.TipoDocumento.Id;
                p.numerodocumento = usuario.Persona.NumeroDocumento.Trim();
                p.fechanacimiento = usuario.Persona.FechaNacimiento;
                p.idsexo = usuario.Persona.Sexo.Id;
                p.direccion = usuario.Persona.Direccion;
                p.idciudad = usuario.Persona.Ciudad?.Id;
                p.correoelectronico = usuario.Persona.CorreoElectronico;
                p.fechaactualizacion = usuario.Fecha;
                p.idusuarioactualizacion = usuario.UsuarioActualizacion.IdUsuario;
                context.SaveChanges();
                usuario.Persona.IdPersona = p.idpersona;
            }

            // Creation and update stamps start out equal, and Clave is stored as received.
            Modelo.Usuario u = new Modelo.Usuario()
            {
                idpersona = usuario.Persona.IdPersona,
                nombreusuario = usuario.NombreUsuario,
                clave = usuario.Clave,
                activo = usuario.Activo,
                fechacreacion = usuario.Fecha,
                idusuariocreacion = usuario.UsuarioActualizacion.IdUsuario,
                fechaactualizacion = usuario.Fecha,
                idusuarioactualizacion = usuario.UsuarioActualizacion.IdUsuario,
            };

            context.Usuarios.Add(u);

            context.SaveChanges();

            // The generated idusuario is copied back to the caller's object and passed to
            // GuardarRoles.
            usuario.IdUsuario = u.idusuario;

            GuardarRoles(usuario.IdUsuario, usuario.UsuariosRol);
        }
        /// <summary>
        /// Paging works as in the person listing: with a 1-based page, page 2 of size 10 skips 10
        /// rows. Name parts match as lowercase substrings, while the username and document number
        /// must match exactly. An empty filter string switches off its condition.
        /// </summary>
        public List<Entidades.Usuario> ObtenerUsuarios(FiltroConsultaUsuarios filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros)
        {
            var consulta = context.Usuarios
                            .Include(e => e.Persona)
                            .Where(p => ((p.Persona.primerapellido.ToLower().Contains(filtro.PrimerApellido.ToLower()) || filtro.PrimerApellido == "") &&
                                        (p.Persona.segundoapellido.ToLower().Contains(filtro.SegundoApellido.ToLower()) || filtro.SegundoApellido == "") &&
                                        (p.Persona.primernombre.ToLower().Contains(filtro.PrimerNombre.ToLower()) || filtro.PrimerNombre == "") &&
                                        (p.Persona.segundonombre.ToLower().Contains(filtro.SegundoNombre.ToLower()) || filtro.SegundoNombre == "") &&
                                        (p.nombreusuario == filtro.NombreUsuario || filtro.NombreUsuario == "") &&
                                        (p.Persona.numerodocumento == filtro.Documento || filtro.Documento == "")))
                                .OrderByDescending(s => s.fechaactualizacion);

            // The total number of matches is counted before Skip and Take.
            numeroRegistros = consulta.Count();

            // Only the id, username and a person summary are filled; roles, Activo and the
            // person's id are left unset.
            return consulta.Skip((numeroPagina - 1) * tamañoPagina)
                           .Take(tamañoPagina)
                           .Select(p => new Entidades.Usuario
                           {
                               IdUsuario = p.idusuario,
                               NombreUsuario = p.nombreusuario,
                               Persona = new Entidades.Persona()
                               {
                                   TipoDocumento = new Entidades.Maestro()
                                   {
                                       Nombre = p.Persona.TipoDocumento.nombre,
                                   },
                                   PrimerApellido = p.Persona.primerapellido,
                                   SegundoApellido = p.Persona.segundoapellido,
                                   PrimerNombre = p.Persona.primernombre,
                                   SegundoNombre = p.Persona.segundonombre,
                                   NumeroDocumento = p.Persona.numerodocumento,
                               }
                           })
                          .ToList();
        }
        /// <summary>
        /// Loads one user by id with the person, document type, sex, optional city with its
        /// department, and role links, or returns null when no user has that id. Clave is not
        /// copied into this result.
        /// </summary>
        public Entidades.Usuario ObtenerUsuario(long id)
        {
            Modelo.Usuario u = context.Usuarios
                                        .Include(e => e.Persona)
                                        .Include(e => e.Persona.TipoDocumento)
                                        .Include(e => e.Persona.Sexo)
                                        .Include(e => e.Persona.Ciudad)
                                        .Include(e => e.Persona.Ciudad.Departamento)
                                        .Include(e => e.UsuariosRol)
                                        .FirstOrDefault(p => p.idusuario == id);

            if (u == null)
            {
                return null;
            }

            // Each role comes back as a Maestro with only Id set, because role names are not
            // loaded.
            Entidades.Usuario usuario = new Entidades.Usuario
            {
                Activo = u.activo,
                FechaUltimoIngreso = u.fechaultimoingreso,
                IdUsuario = u.idusuario,
                NombreUsuario = u.nombreusuario,
                Persona = new Entidades.Persona()
                {
                    PrimerApellido = u.Persona.primerapellido,
                    PrimerNombre = u.Persona.primernombre,
                    SegundoNombre = u.Persona.segundonombre,
                    SegundoApellido = u.Persona.segundoapellido,
                    NumeroDocumento = u.Persona.numerodocumento,
                    FechaNacimiento = u.Persona.fechanacimiento,
                    Sexo = new Entidades.Sexo()
                    {
                        Id = u.Persona.idsexo,
                        Nombre = u.Persona.Sexo.nombre
                    },
                    TipoDocumento = new Entidades.Maestro()
                    {
                        Id = u.Persona.idtipodocumento,
                        Nombre = u.Persona.TipoDocumento.nombre
                    },
                    CorreoElectronico = u.Persona.correoelectronico,
                    Direccion = u.Persona.direccion
                },
                UsuariosRol = u.UsuariosRol.Select(r =>
                                                    new Entidades.UsuarioRol
                                                    {
                                                        Rol = new Entidades.Maestro()
                                                        {
                                                            Id = r.idrol,
                                                        }
                                                    }).ToList()
            };

            // City and department are copied only when the person has a city.
            if (u.Persona.idciudad.HasValue)
            {
                usuario.Persona.Ciudad = new Entidades.Ciudad
                {
                    Id = u.Persona.idciudad.Value,
                    Nombre = u.Persona.Ciudad.nombre,
                    Departamento = new Entidades.Departamento
                    {
                        Id = u.Persona.Ciudad.iddepartamento,
                        Nombre = u.Persona.Ciudad.Departamento.nombre,
                    }
                };
            }

            return usuario;
        }
        /// <summary>
        /// Finds a user by username ignoring case, because both sides are lowered, so "ADMIN" finds
        /// "admin". Unlike the id overload it copies Clave, and it leaves out city, birth date,
        /// email and address. If names differing only in case exist, the first match is returned.
        /// </summary>
        public Entidades.Usuario ObtenerUsuario(string login)
        {
            Modelo.Usuario u = context.Usuarios
                                        .Include(e => e.Persona)
                                            .Include(e => e.Persona.TipoDocumento)
                                            .Include(e => e.Persona.Sexo)
                                        .Include(e => e.UsuariosRol)
                                        .FirstOrDefault(p => p.nombreusuario.ToLower() == login.ToLower());

            if (u == null)
            {
                return null;
            }

            return new Entidades.Usuario
            {
                Activo = u.activo,
                Clave = u.clave,
                FechaUltimoIngreso = u.fechaultimoingreso,
                IdUsuario = u.idusuario,
                NombreUsuario = u.nombreusuario,
                Persona = new Entidades.Persona()
                {
                    PrimerApellido = u.Persona.primerapellido,
                    PrimerNombre = u.Persona.primernombre,
                    SegundoNombre = u.Persona.segundonombre,
                    SegundoApellido = u.Persona.segundoapellido,
                    NumeroDocumento = u.Persona.numerodocumento,
                    TipoDocumento = new Entidades.Maestro()
                    {
                        Id = u.Persona.idtipodocumento,
                        Nombre = u.Persona.TipoDocumento.nombre
                    },
                    Sexo = new Entidades.Sexo()
                    {
                        Id = u.Persona.idsexo,
                        Nombre = u.Persona.Sexo.nombre
                    }
                },
                UsuariosRol = u.UsuariosRol.Select(r =>
                                                    new Entidades.UsuarioRol
                                                    {
                                                        Rol = new Entidades.Maestro()
                                                        {
                                                            Id = r.idrol,
                                                        }
                                                    }).ToList()
            };
        }
        /// <summary>
        /// Makes the user's stored roles equal the role ids in roles. It first deletes stored rows
        /// whose idrol is not in the list, then inserts rows for listed ids not yet stored.
        /// Example: stored {1, 2} with given {2, 3} removes 1, keeps 2 and adds 3. An empty list
        /// removes all roles. roles must not be null and each entry needs a non-null Rol.
        /// </summary>
        private void GuardarRoles(long idUsuario, List<Entidades.UsuarioRol> roles)
        {
            List<Modelo.UsuarioRol> usuariosRol = context.UsuariosRol.Where(c => c.idusuario == idUsuario).ToList();
            var idRolEliminar = new List<long>();
            foreach (var rol in usuariosRol)
            {
                // Matches on Rol.Id; stored roles not found in the list are marked for deletion.
                var rolAsignado = roles.FirstOrDefault(c => c.Rol.Id == rol.idrol);
                if (rolAsignado == null)
                {
                    idRolEliminar.Add(rol.idrol);
                }
            }
            if (idRolEliminar.Count > 0)
            {
                // Deletes in one query by the collected ids, limited to this user so that other
                // users' rows with the same roles are untouched.
                var rolesEliminar = context.UsuariosRol.Where(c => idRolEliminar.Contains(c.idrol) && c.idusuario == idUsuario);
                context.UsuariosRol.RemoveRange(rolesEliminar);
            }
            // Commits the deletions before the insert loop starts; when nothing was marked it
            // writes nothing.
            context.SaveChanges();

            foreach (var rol in roles)
            {
                // One query per listed role. Roles already stored are skipped, so existing
                // assignments keep their rows.
                var rolGuardado = context.UsuariosRol.FirstOrDefault(c => c.idusuario == idUsuario && c.idrol == rol.Rol.Id);
                if (rolGuardado == null)
                {
                    var p = new Modelo.UsuarioRol
                    {
                        idusuario = idUsuario,
                        idrol = rol.Rol.Id,
                    };
                    context.UsuariosRol.Add(p);
                    // Saved at once, so a repeated id later in the list finds this row and is not
                    // inserted twice.
                    context.SaveChanges();
                }
            }
        }
    }
}
