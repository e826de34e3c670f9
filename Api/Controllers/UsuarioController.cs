/*
 * Usuario endpoints restricted to Administrador, which map between API models and Usuario entities
 * and pass persistence to IServicioUsuario. Insert and update first ask the service whether
 * NombreUsuario is in use and, if so, return 400 with a ModelError message. Otherwise they encrypt
 * a supplied Clave and stamp the current time and acting user. Listing works like the Persona one,
 * with sorting and paging in memory.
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
using Utilidades.Helpers;

namespace Api.Controllers;

[Route("api/[controller]")]
[ApiController]
[Authorize(Roles = "Administrador")]
public class UsuarioController : ControllerBase
{
    private readonly IServicioUsuario servicioUsuario;

    private readonly IMapper mapper;

    public UsuarioController(IServicioUsuario servicioUsuario)
    {
        this.servicioUsuario = servicioUsuario;
        mapper = MapperUsuarioHelper.ObtenerMapper();
    }

    [HttpDelete("{id}")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    [ProducesResponseType(400)]
    public IActionResult EliminarUsuario(long id)
    {
        // Any id goes straight to the service; the reply is an empty 200 unless the service
        // throws, and then the exception propagates.
        try
        {
            servicioUsuario.EliminarUsuario(id);
        }
        catch (Exception)
        {
            throw;
        }

        return Ok();
    }

    [HttpGet("{id}")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    [ProducesResponseType(400)]
    public IActionResult ObtenerUsuario(long id)
    {
        if (id <= 0)
        { return BadRequest(); }

        var entidad = servicioUsuario.ObtenerUsuario(id);

        if (entidad == null)
        { return NotFound(); }

        // Single lookups return the UsuarioUpdateModel shape used for insert and update, not the
        // listing model.
        var respuesta = mapper.Map<UsuarioUpdateModel>(entidad);
        return Ok(respuesta);
    }

    [HttpPost("ObtenerUsuarios")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    [ProducesResponseType(400)]
    public IActionResult ObtenerUsuarios([FromBody] Parameter parameter)
    {
        var usuarios = new DataTableResultSet<UsuarioListadoModel>();
        usuarios.Draw = parameter.Draw;

        string orderById = "IdUsuario";
        bool orderByAsc = true;
        int recordsFiltered = 0;

        // The default sort is IdUsuario ascending; only the first order entry counts, and any Dir
        // other than "asc" sorts descending.
        if (parameter.Order != null)
        {
            orderById = parameter.Columns[parameter.Order[0].Column].Data;
            orderByAsc = parameter.Order[0].Dir.ToLower() == "asc";
        }

        var filtroConsultaUsuario = new FiltroConsultaUsuarios();

        // Unlike the Persona listing, column 0 is also a filter (NombreUsuario), so columns 0 to 5
        // must all be present with Search set.
        filtroConsultaUsuario.NombreUsuario = parameter.Columns[0].Search.Value;
        filtroConsultaUsuario.Documento = parameter.Columns[1].Search.Value;
        filtroConsultaUsuario.PrimerNombre = parameter.Columns[2].Search.Value;
        filtroConsultaUsuario.SegundoNombre = parameter.Columns[3].Search.Value;
        filtroConsultaUsuario.PrimerApellido = parameter.Columns[4].Search.Value;
        filtroConsultaUsuario.SegundoApellido = parameter.Columns[5].Search.Value;

        var listaUsuario = servicioUsuario.ObtenerUsuarios(filtroConsultaUsuario, 1, int.MaxValue, out recordsFiltered);

        var usuariosModel = mapper.Map<List<UsuarioListadoModel>>(listaUsuario);

        usuariosModel = orderByAsc
        ? usuariosModel.AsQueryable().OrderByDynamic(orderById, OrderDirection.Asc).ToList()
        : usuariosModel.AsQueryable().OrderByDynamic(orderById, OrderDirection.Desc).ToList();
        // With Start 1 and Length 25, this skips 25 of the sorted list and returns items 26 to 50.
        usuariosModel = usuariosModel.Skip(parameter.Start * parameter.Length).Take(parameter.Length).ToList();

        // Both totals carry the service's filtered count.
        usuarios.RecordsTotal = recordsFiltered;
        usuarios.RecordsFiltered = recordsFiltered;

        usuarios.Data = usuariosModel;

        return Ok(usuarios);
    }

    [HttpPost]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    [ProducesResponseType(400)]
    public IActionResult IngresarUsuario(UsuarioUpdateModel usuarioModel)
    {
        if (!ModelState.IsValid)
        { return BadRequest(); }

        // The duplicate check runs before mapping, so a clash returns 400 and nothing is written.
        if (servicioUsuario.UsuarioExiste(usuarioModel.NombreUsuario))
        {
            ModelError modelError = new ModelError();
            modelError.Mensaje = $"Existe un usuario con el mismo nombre de usuario {usuarioModel.NombreUsuario}";
            return BadRequest(modelError);
        }

        var entidad = mapper.Map<Usuario>(usuarioModel);

        // Clave is encrypted only when non-empty; otherwise the entity keeps whatever the mapper
        // produced.
        if (!string.IsNullOrEmpty(usuarioModel.Clave))
        {
            entidad.Clave = EncryptData.EncryptText(usuarioModel.Clave);
        }

        entidad.Fecha = DateTime.Now;
        // The acting user goes into UsuarioActualizacion, whereas Persona writes use Usuario.
        entidad.UsuarioActualizacion = AuthenticationHelper.GetCurrentUser(HttpContext);

        try
        {
            servicioUsuario.IngresarUsuario(entidad);
        }
        catch (Exception)
        {
            throw;
        }

        // The reply is mapped from the entity as changed above, not from a fresh read.
        var respuesta = mapper.Map<UsuarioUpdateModel>(entidad);
        return Ok(respuesta);
    }

    [HttpPut("{id}")]
    [Produces("application/json")]
    [ProducesResponseType(200)]
    [ProducesResponseType(404)]
    [ProducesResponseType(400)]
    public IActionResult ActualizarUsuario(long id, UsuarioUpdateModel usuarioModel)
    {
        if (!ModelState.IsValid || id != usuarioModel.IdUsuario)
        { return BadRequest(); }

        // This check also receives the id being updated, unlike UsuarioExiste on insert.
        if (servicioUsuario.UsuarioActualizacionExiste(usuarioModel.NombreUsuario, id))
        {
            ModelError modelError = new ModelError();
            modelError.Mensaje = $"Existe un usuario con el mismo nombre de usuario {usuarioModel.NombreUsuario}";
            return BadRequest(modelError);
        }

        var entidad = mapper.Map<Usuario>(usuarioModel);

        if (!string.IsNullOrEmpty(usuarioModel.Clave))
        {
            entidad.Clave = EncryptData.EncryptText(usuarioModel.Clave);
        }

        entidad.Fecha = DateTime.Now;
        entidad.UsuarioActualizacion = AuthenticationHelper.GetCurrentUser(HttpContext);

        try
        {
            servicioUsuario.ActualizarUsuario(entidad);
        }
        catch (Exception)
        {
            throw;
        }

        // The reply echoes the incoming model, not the entity sent to the service.
        return Ok(usuarioModel);
    }

}
