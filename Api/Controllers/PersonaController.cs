/*
 * Persona endpoints for the Administrador and Usuario roles, which convert between API models and
 * Persona entities with a mapper from MapperPersonaHelper and pass storage to IServicioPersona.
 * Writes stamp the entity with the current local time and the authenticated user before calling
 * the service. The list endpoint takes DataTables-style parameters, fetches every match, and then
 * sorts and pages in memory. Lookups return 400 for an invalid key and 404 when the service
 * returns null.
 */
using Api.Attributes;
using Api.Extensions;
using Api.Helpers;
using Api.Models;
using Api.Models.DataTable;
using AutoMapper;
using Entidades;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Mvc;
using Servicios;

namespace Api.Controllers;

[Route("api/[controller]")]
[ApiController]
[Authorize(Roles = "Administrador,Usuario")]
public class PersonaController : ControllerBase
{
    private readonly IServicioPersona servicioPersona;

    private readonly IMapper mapper;

    public PersonaController(IServicioPersona servicioPersona)
    {
        this.servicioPersona = servicioPersona;
        // The mapper comes from a helper rather than injection; every model/entity conversion
        // below depends on its configuration.
        mapper = MapperPersonaHelper.ObtenerMapper();
    }

    [HttpPost]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    [ProducesResponseType(400)]
    public IActionResult IngresarPersona(PersonaUpdateModel personaModel)
    {
        if (!ModelState.IsValid)
        { return BadRequest(); }

        var entidad = mapper.Map<Persona>(personaModel);
        // Fecha is set on the server with local time, replacing any value the mapping produced;
        // Usuario is the caller taken from the HTTP context.
        entidad.Fecha = DateTime.Now;
        entidad.Usuario = AuthenticationHelper.GetCurrentUser(HttpContext);

        try
        {
            servicioPersona.IngresarPersona(entidad);
        }
        catch (Exception)
        {
            throw;
        }

        // The reply is not the submitted model: it is the record read back by the entity's
        // IdPersona after the insert, mapped to PersonaModel.
        var respuesta = mapper.Map<PersonaModel>(servicioPersona.ObtenerPersona(entidad.IdPersona));
        return Ok(respuesta);

    }

    [HttpPut("{id}")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    [ProducesResponseType(400)]
    public IActionResult ActualizarPersona(long id, [FromBody] PersonaUpdateModel personaModel)
    {
        // The route id must match the body's IdPersona; e.g. PUT api/Persona/5 with IdPersona 7
        // returns 400 before any mapping.
        if (!ModelState.IsValid || id != personaModel.IdPersona)
        { return BadRequest(); }

        var entidad = mapper.Map<Persona>(personaModel);
        entidad.Fecha = DateTime.Now;
        entidad.Usuario = AuthenticationHelper.GetCurrentUser(HttpContext);
        try
        {
            servicioPersona.ActualizarPersona(entidad);
        }
        catch (Exception)
        {
            throw;
        }

        // Echoes the request model rather than re-reading the stored record.
        return Ok(personaModel);
    }

    [HttpPost("Personas")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    public IActionResult ObtenerPersonas([FromBody] Parameter parameters)
    {
        var result = new DataTableResultSet<PersonaModel>();
        result.Draw = parameters.Draw;

        string orderById = "IdPersona";
        bool orderByAsc = true;
        int recordsFiltered = 0;

        // Only the first sort entry is used: its Column index picks the column whose Data name is
        // the property to sort by, and any Dir other than "asc" (any case) sorts descending.
        if (parameters.Order != null)
        {
            orderById = parameters.Columns[parameters.Order[0].Column].Data;
            orderByAsc = parameters.Order[0].Dir.ToLower() == "asc";
        }

        // Filters come from fixed column positions 1 to 5, so the request needs at least six
        // columns; column 0's search value is ignored here.
        var filtroConsultaPersonas = new FiltroConsultaPersonas();

        filtroConsultaPersonas.Documento = parameters.Columns[1].Search.Value;
        filtroConsultaPersonas.PrimerNombre = parameters.Columns[2].Search.Value;
        filtroConsultaPersonas.SegundoNombre = parameters.Columns[3].Search.Value;
        filtroConsultaPersonas.PrimerApellido = parameters.Columns[4].Search.Value;
        filtroConsultaPersonas.SegundoApellido = parameters.Columns[5].Search.Value;

        // Passing 1 and int.MaxValue asks the service for all matches; recordsFiltered receives
        // the count it reports.
        var personas = servicioPersona.ObtenerPersonas(filtroConsultaPersonas, 1, int.MaxValue, out recordsFiltered);

        var personasModel = mapper.Map<List<PersonaModel>>(personas);

        personasModel = orderByAsc
        ? personasModel.AsQueryable().OrderByDynamic(orderById, OrderDirection.Asc).ToList()
        : personasModel.AsQueryable().OrderByDynamic(orderById, OrderDirection.Desc).ToList();
        // Paging after sorting skips Start × Length items and takes Length, e.g. Start 2 and
        // Length 10 skip 20 and return items 21 to 30.
        personasModel = personasModel.Skip(parameters.Start * parameters.Length).Take(parameters.Length).ToList();

        result.RecordsTotal = recordsFiltered;
        result.RecordsFiltered = recordsFiltered;

        result.Data = personasModel;

        return Ok(result);
    }

    [HttpGet("{id}")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    [ProducesResponseType(400)]
    public IActionResult ObtenerPersona(long id)
    {
        if (id <= 0)
        { return BadRequest(); }

        var entidad = servicioPersona.ObtenerPersona(id);

        if (entidad == null)
        { return NotFound(); }

        var respuesta = mapper.Map<PersonaModel>(entidad);
        return Ok(respuesta);
    }

    [HttpGet("NumeroDocumento/{numeroDocumento}")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    [ProducesResponseType(400)]
    public IActionResult ObtenerPersonaPorDocumento(string numeroDocumento)
    {
        if (string.IsNullOrEmpty(numeroDocumento))
        { return BadRequest(); }

        var entidad = servicioPersona.ObtenerPersona(numeroDocumento);

        if (entidad == null)
        { return NotFound(); }

        var respuesta = mapper.Map<PersonaModel>(entidad);
        return Ok(respuesta);
    }
}
