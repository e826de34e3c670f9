using Api.Extensions;
using Api.Helpers;
using Api.Models;
using Api.Models.DataTable;
using AutoMapper;
using Entidades;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Servicios;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Api.Controllers
{
    /// <summary>
    /// Controlador de manejo de Cuestionarios Panas.
    /// </summary>
    /// <remarks>
    /// Constructor de Cuestionarios Panas.
    /// </remarks>
    [Route("api/[controller]")]
    [ApiController]
    [Authorize(Roles = "Administrador,Usuario")]
    public class CuestionarioPanasController(IServicioCuestionarioPanas servicioCuestionarioPanas) : ControllerBase
    {
        /// <summary>
        /// Variable que contiene el servicio de Cuestionarios Panas
        /// </summary>
        private readonly IServicioCuestionarioPanas servicioCuestionarioPanas = servicioCuestionarioPanas;
        /// <summary>
        /// Variable que contiene el mapeo entre modelos
        /// </summary>
        private readonly IMapper mapper = MapperEscalaHelper.ObtenerMapper();
        /// <summary>
        /// Método Post que Inserta un nuevo Cuestionario Panas.
        /// </summary>
        /// <response code="200">El cuestionario Panas se ha registrado de forma correcta.</response>
        /// <response code="404">Error inesperado, el cuestionario no se ha registrado.</response>
        /// <response code="400">Los parámetros del cuestionario son erroneos.</response>
        [HttpPost]
        [Produces("application/json")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public IActionResult IngresarCuestionarioPanas(EscalaPersonaUpdateModel escalaModel)
        {
            // Rejects the request before any mapping or service call when binding or validation
            // failed.
            if (!ModelState.IsValid)
            {
                return BadRequest();
            }

            // Persona and Estado become stub entities holding only their ids, and Respuestas
            // becomes RespuestaPregunta rows (see MapperEscalaHelper).
            var escala = mapper.Map<EscalaPersona>(escalaModel);
            // The server's local time replaces any date sent by the client.
            escala.Fecha = DateTime.Now;
            // The acting user is a stub built from the token's Sid claim.
            escala.Usuario = AuthenticationHelper.GetCurrentUser(HttpContext);

            try
            {

                servicioCuestionarioPanas.IngresarCuestionarioPanas(escala);
            }
            catch
            {
                throw;
            }

            // The response reuses the request model with the id the insert left in escala.Id.
            escalaModel.Id = escala.Id;

            return Ok(escalaModel);
        }

        /// <summary>
        /// Método Put que Actualiza un Cuestionario Panas.
        /// </summary>
        /// <param name="id">Identificador único de cuestionario.</param>
        /// <response code="200">El cuestionario Panas se ha actualizado de forma correcta.</response>
        /// <response code="404">Error inesperado, el cuestionario no se ha actualizado.</response>
        /// <response code="400">Los parámetros del cuestionario son erroneos.</response>
        [HttpPut("{id}")]
        [Produces("application/json")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public IActionResult ActualizarCuestionarioPanas(long id, [FromBody] EscalaPersonaUpdateModel escalaModel)
        {
            // The id in the route must equal the id in the body, otherwise 400.
            if (!ModelState.IsValid || id != escalaModel.Id)
            {
                return BadRequest();
            }

            var escala = mapper.Map<EscalaPersona>(escalaModel);
            escala.Fecha = DateTime.Now;
            escala.Usuario = AuthenticationHelper.GetCurrentUser(HttpContext);

            try
            {

                servicioCuestionarioPanas.ActualizarCuestionarioPanas(escala);
            }
            catch
            {
                throw;
            }

            return Ok(escalaModel);
        }

        /// <summary>
        /// Método Put que Actualiza un Cuestionario Panas en estado terminado
        /// </summary>
        /// <param name="id">Identificador único del cuestionario Panas.</param>
        /// <response code="200">El cuestionario Panas se ha actualizado de forma correcta.</response>
        /// <response code="404">Error inesperado, el cuestionario no se ha actualizado.</response>
        /// <response code="400">Los parámetros del cuestionario son erroneos.</response>
        [HttpPut("Terminar/{id}")]
        [Produces("application/json")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public IActionResult TerminarAtencionCuestionarioPanas(long id, [FromBody] TerminarEscalaPersonaModel terminarModel)
        {
            if (!ModelState.IsValid || id != terminarModel.Id)
            {
                return BadRequest();
            }

            // TerminarEscalaPersonaModel uses convention mapping only, with no custom member
            // rules.
            var escala = mapper.Map<EscalaPersona>(terminarModel);
            escala.Fecha = DateTime.Now;
            escala.Usuario = AuthenticationHelper.GetCurrentUser(HttpContext);

            try
            {

                servicioCuestionarioPanas.TerminarAtencionCuestionarioPanas(escala);
            }
            catch
            {
                throw;
            }

            // Responds with the mapped entity, not the request model, including the Usuario stub
            // that holds only IdUsuario.
            return Ok(escala);
        }

        /// <summary>
        /// Método Post que Obtiene Listado de Cuestionarios Panas
        /// </summary>
        /// <response code="200">Listado de Cuestionarios Panas.</response>
        [HttpPost("Listado")]
        [Produces("application/json")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        public IActionResult ObtenerCuestionariosPanas([FromBody] Parameter parameters)
        {
            // Draw is echoed unchanged so the DataTables client can match this response to its
            // request.
            DataTableResultSet<EscalaListadoModel> dataTableResultSet = new()
            {
                Draw = parameters.Draw
            };
            
            // With no Order sent, the list is sorted by Id, newest first.
            string order = "Id";
            bool descending = true;
            int totalRegistros = 0;
            
            // Only the first ordering entry is used. Its Column indexes Columns, whose Data must
            // name a property of EscalaListadoModel.
            if (parameters.Order != null)
            {
                order = parameters.Columns[parameters.Order[0].Column].Data;
                // Dir is compared in lowercase; any value other than "desc" sorts ascending.
                descending = parameters.Order[0].Dir.ToLower() == "desc";
            }
            
            // Filters are read from fixed column positions (2–6 here, 9 and 10 below), so Columns
            // needs at least 11 entries and the client layout must keep this order.
            FiltroConsultaEscalas filtroConsulta = new()
            {
                Documento = parameters.Columns[2].Search.Value,
                PrimerNombre = parameters.Columns[3].Search.Value,
                SegundoNombre = parameters.Columns[4].Search.Value,
                PrimerApellido = parameters.Columns[5].Search.Value,
                SegundoApellido = parameters.Columns[6].Search.Value
            };
            
            // DateTime.Parse follows the server culture and throws FormatException on unreadable
            // text; an empty value leaves the date filter unset.
            if (!string.IsNullOrEmpty(parameters.Columns[9].Search.Value))
                filtroConsulta.FechaInicial = DateTime.Parse(parameters.Columns[9].Search.Value);
            
            if (!string.IsNullOrEmpty(parameters.Columns[10].Search.Value))
                filtroConsulta.FechaFinal = DateTime.Parse(parameters.Columns[10].Search.Value);
            
            // Asks for page 1 with int.MaxValue rows, so every match is fetched and sorting
            // happens in memory below.
            List<EscalaPersona> result = servicioCuestionarioPanas.ObtenerCuestionariosPanas(filtroConsulta, 1, int.MaxValue, out totalRegistros);
            List<EscalaListadoModel> listado = mapper.Map<List<EscalaListadoModel>>(result);

            // Sorting runs on the mapped list models, so order names are flat properties such as
            // "PrimerNombre", not entity paths.
            listado = descending
               ? [.. listado.AsQueryable().OrderByDynamic(order, OrderDirection.Desc)]
               : [.. listado.AsQueryable().OrderByDynamic(order, OrderDirection.Asc)];
            listado = [.. listado.Skip(parameters.Start * parameters.Length).Take(parameters.Length)];

            dataTableResultSet.RecordsTotal = totalRegistros;
            dataTableResultSet.RecordsFiltered = totalRegistros;

            dataTableResultSet.Data = listado;

            return Ok(dataTableResultSet);
        }

        /// <summary>
        /// Método Get que Obtiene un Cuestionario Panas por su identificador único.
        /// </summary>
        /// <param name="id">Identificador del cuestionario Panas.</param>
        /// <response code="200">Resultado de la consulta del cuestionario.</response>
        /// <response code="404">Error inesperado, el cuestionario no fue encontrado.</response>
        /// <response code="400">El identificador del cuestionario es erroneo.</response>
        [HttpGet("{id}")]
        [Produces("application/json")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public IActionResult ObtenerCuestionarioPanas(long id)
        {
            // Ids of zero or less are rejected without querying.
            if (id <= 0)
            {
                return BadRequest();
            }

            var escala = servicioCuestionarioPanas.ObtenerCuestionarioPanas(id);

            if (escala == null)
            {
                return NotFound();
            }

            // Returns the entity as the service gives it; it is not mapped to a model.
            return Ok(escala);
        }
    }
}
