/*
 * Reads and writes PANAS questionnaires and their per-question answers, converting between
 * database rows and the EscalaPersona objects used by callers. Listing filters by name parts,
 * document and date range, then returns one page of results, while a single read loads the person
 * and the answers. Insert and update each run in a database transaction and pass the answers to
 * GuardarRespuestasEscala, which inserts or overwrites one row per question. This way the header
 * row and its answers commit or roll back together. Finishing a questionnaire changes only its
 * state and audit fields.
 */
using Entidades;
using Entidades.Enumerados;
using Microsoft.EntityFrameworkCore;

namespace Repositorio
{
    public class RepositorioCuestionarioPanas : RepositorioBase, IRepositorioCuestionarioPanas
    {
        public RepositorioCuestionarioPanas(ApplicationDbContext context) : base(context)
        {
        }

        /// <summary>
        /// Returns one page of questionnaires, most recently updated first. numeroRegistros reports
        /// how many rows match the filter before paging.
        /// </summary>
        public List<EscalaPersona> ObtenerCuestionariosPanas(FiltroConsultaEscalas filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros)
        {
            // An empty filter string matches every row. Otherwise names match as case-insensitive
            // substrings, and the document must match exactly.
            var registros = context.CuestionariosPanas.Include(e => e.EstadoAtencion).Where(
                a => (a.Persona.primerapellido.ToLower().Contains(filtro.PrimerApellido.ToLower()) || filtro.PrimerApellido == "") &&
                     (a.Persona.segundoapellido.ToLower().Contains(filtro.SegundoApellido.ToLower()) || filtro.SegundoApellido == "") &&
                     (a.Persona.primernombre.ToLower().Contains(filtro.PrimerNombre.ToLower()) || filtro.PrimerNombre == "") &&
                     (a.Persona.segundonombre.ToLower().Contains(filtro.SegundoNombre.ToLower()) || filtro.SegundoNombre == "") &&
                     (a.Persona.numerodocumento == filtro.Documento || filtro.Documento == "")
                );

            if (filtro.FechaInicial.HasValue)
            {
                registros = registros.Where(a => a.fechaactualizacion >= filtro.FechaInicial.Value);
            }
            if (filtro.FechaFinal.HasValue)
            {
                // The end date is widened to 23:59:59 on its own day, so records updated during
                // that day are included whatever time the caller set.
                var fechaFinal = new DateTime(filtro.FechaFinal.Value.Year, filtro.FechaFinal.Value.Month, filtro.FechaFinal.Value.Day, 23, 59, 59);
                registros = registros.Where(a => a.fechaactualizacion <= fechaFinal);
            }

            registros = registros.OrderByDescending(s => s.fechaactualizacion);

            // Counted after filtering but before Skip and Take, so the total covers all pages.
            numeroRegistros = registros.Count();

            // Pages are numbered from 1: page 3 with size 10 skips 20 rows and takes the next 10.
            var Lista = registros.Skip((numeroPagina - 1) * tamañoPagina).
                    Take(tamañoPagina).Select(a => new EscalaPersona
                    {
                        Id = a.idcuestionario,
                        Fecha = a.fechaactualizacion,
                        Estado = new Maestro { Id = a.idestado, Nombre = a.EstadoAtencion.nombre },
                        Persona = new Persona
                        {
                            PrimerApellido = a.Persona.primerapellido,
                            SegundoApellido = a.Persona.segundoapellido,
                            PrimerNombre = a.Persona.primernombre,
                            SegundoNombre = a.Persona.segundonombre,
                            NumeroDocumento = a.Persona.numerodocumento,
                            TipoDocumento = new Maestro { Id = a.Persona.idtipodocumento, Nombre = a.Persona.TipoDocumento.nombre },
                            Sexo = new Sexo { Id = a.Persona.idsexo, Nombre = a.Persona.Sexo.nombre }
                        }
                    }).ToList();

            return Lista;
        }

        /// <summary>
        /// Returns null when no questionnaire has this id. Otherwise it returns the person's
        /// details and the answers, each with its score.
        /// </summary>
        public EscalaPersona ObtenerCuestionarioPanas(long id)
        {
            var Encuesta = context.CuestionariosPanas
                .Include(e => e.Persona)
                .Include(e => e.Persona.Sexo)
                .Include(e => e.Persona.TipoDocumento)
                .FirstOrDefault(p => p.idcuestionario == id);

            var RespuestasPregunta = context.RespuestasPreguntaCuestionarioPanas
               .Include(e => e.Respuesta)
               .Include(e => e.Pregunta)
               .Where(p => p.idcuestionario == id).ToList();

            if (Encuesta is null)
                return null;

            // Only the state id is copied here; unlike in the listing, its name is not loaded.
            EscalaPersona cuestionario = new EscalaPersona()
            {
                Id = Encuesta.idcuestionario,
                Estado = new Maestro { Id = Encuesta.idestado },
                Persona = new Persona
                {
                    IdPersona = Encuesta.idpersona,
                    PrimerApellido = Encuesta.Persona.primerapellido,
                    PrimerNombre = Encuesta.Persona.primernombre,
                    SegundoNombre = Encuesta.Persona.segundonombre,
                    SegundoApellido = Encuesta.Persona.segundoapellido,
                    NumeroDocumento = Encuesta.Persona.numerodocumento,
                    FechaNacimiento = Encuesta.Persona.fechanacimiento,
                    TipoDocumento = new Maestro { Id = Encuesta.Persona.idtipodocumento, Nombre = Encuesta.Persona.TipoDocumento.nombre },
                    Sexo = new Sexo { Id = Encuesta.Persona.idsexo, Nombre = Encuesta.Persona.Sexo.nombre },
                }
            };

            if (RespuestasPregunta != null)
            {
                // Each answer carries the question id and the chosen option's id and score; the
                // question text is not copied.
                cuestionario.RespuestasPregunta = RespuestasPregunta.Select(e =>
                {
                    return new RespuestaPregunta
                    {
                        Pregunta = new Maestro { Id = e.idpregunta },
                        Respuesta = new Respuesta { Id = e.idrespuesta, Puntaje = e.Respuesta.puntaje },
                    };
                }).ToList();
            }

            return cuestionario;
        }

        /// <summary>
        /// Creates the questionnaire using the same date and user for creation and last update,
        /// then saves its answers in the same transaction.
        /// </summary>
        public void IngresarCuestionarioPanas(EscalaPersona escala)
        {
            using (var trans = context.Database.BeginTransaction())
            {
                try
                {
                    var cuestionario = new Modelo.CuestionarioPanas
                    {
                        idpersona = escala.Persona.IdPersona,
                        idestado = escala.Estado.Id,
                        fechacreacion = escala.Fecha,
                        idusuariocreacion = escala.Usuario.IdUsuario,
                        fechaactualizacion = escala.Fecha,
                        idusuarioactualizacion = escala.Usuario.IdUsuario
                    };

                    context.CuestionariosPanas.Add(cuestionario);
                    // Saved before the answers so the database assigns idcuestionario, which the
                    // answer rows need as their foreign key.
                    context.SaveChanges();

                    // The new id is written back into the caller's object.
                    escala.Id = cuestionario.idcuestionario;

                    // A null answer list makes the foreach throw, which reaches the catch and also
                    // rolls back the header row.
                    GuardarRespuestasEscala(cuestionario.idcuestionario, escala.RespuestasPregunta);

                    trans.Commit();
                }
                catch
                {
                    // Rolls back before rethrowing, so no header or answer rows remain. Bare throw
                    // keeps the original exception and its stack.
                    trans.Rollback();
                    throw;
                }
            }
        }

        /// <summary>
        /// Changes the state and update audit fields and upserts the answers in one transaction. If
        /// no questionnaire has escala.Id, Encuesta is null, the first assignment throws and the
        /// transaction rolls back.
        /// </summary>
        public void ActualizarCuestionarioPanas(EscalaPersona escala)
        {
            using var trans = context.Database.BeginTransaction();
            try
            {
                Modelo.CuestionarioPanas Encuesta = context.CuestionariosPanas.FirstOrDefault(p => p.idcuestionario == escala.Id);

                Encuesta.idestado = escala.Estado.Id;

                Encuesta.fechaactualizacion = escala.Fecha;
                Encuesta.idusuarioactualizacion = escala.Usuario.IdUsuario;
                context.SaveChanges();

                GuardarRespuestasEscala(escala.Id, escala.RespuestasPregunta);

                trans.Commit();
            }
            catch
            {
                trans.Rollback();
                throw;
            }

        }

        /// <summary>
        /// Sets the state to Terminada whatever state escala carries, and records the date and user
        /// of the change. The single SaveChanges applies these in its own implicit transaction.
        /// </summary>
        public void TerminarAtencionCuestionarioPanas(EscalaPersona escala)
        {
            Modelo.CuestionarioPanas Encuesta = context.CuestionariosPanas.FirstOrDefault(p => p.idcuestionario == escala.Id);

            Encuesta.idestado = (int)EstadoAtencion.Terminada;

            Encuesta.fechaactualizacion = escala.Fecha;
            Encuesta.idusuarioactualizacion = escala.Usuario.IdUsuario;
            context.SaveChanges();
        }

        /// <summary>
        /// Upserts one answer per question, keyed by questionnaire and question. An existing row
        /// gets the new option, and a missing one is inserted. Each item is saved at once, so if
        /// the list names a question twice, the second pass finds the row the first pass inserted
        /// and overwrites it, leaving the later answer.
        /// </summary>
        private void GuardarRespuestasEscala(long id, List<Entidades.RespuestaPregunta> respuestasPregunta)
        {
            foreach (var respuestaPregunta in respuestasPregunta)
            {
                var respuesta = context.RespuestasPreguntaCuestionarioPanas.FirstOrDefault(c => c.idcuestionario == id && c.idpregunta == respuestaPregunta.Pregunta.Id);
                if (respuesta == null)
                {
                    var nuevaRespuesta = new Modelo.RespuestaPreguntaCuestionarioPanas
                    {
                        idcuestionario = id,
                        idpregunta = respuestaPregunta.Pregunta.Id,
                        idrespuesta = respuestaPregunta.Respuesta.Id,
                    };

                    context.RespuestasPreguntaCuestionarioPanas.Add(nuevaRespuesta);
                    context.SaveChanges();
                }
                else
                {
                    respuesta.idrespuesta = respuestaPregunta.Respuesta.Id;
                    context.SaveChanges();
                }
            }
        }
    }
}
