using Api.Helpers;
using Api.Models;
using AutoMapper;
using Entidades;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using Servicios;
using System.Collections.Generic;
using System.Net.Mime;

namespace Api.Controllers
{
    /// <summary>
    /// Controlador de manejo de información maestra.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class MaestroController(IServicioMaestro servicioMaestro) : ControllerBase
    {
        /// <summary>
        /// Variable que contiene el servicio de información maestra.
        /// </summary>
        private readonly IServicioMaestro servicioMaestro = servicioMaestro;

        /// <summary>
        /// Variable que contiene la configuración de AutoMapper.
        /// </summary>
        private readonly IMapper mapper = MapperMaestroHelper.ObtenerMapper();

        /// <summary>
        /// Método Get que obtiene la lista de ciudades
        /// </summary>
        [HttpGet("Ciudades/{departamento}")]
        [Produces(MediaTypeNames.Application.Json)]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public ActionResult ObtenerCiudades(int departamento)
        {
            // The route segment binds to int, so with ApiController a non-numeric value is
            // rejected with 400 before this runs; only parsed values reach the service.
            List<Ciudad> ciudades = servicioMaestro.ObtenerCiudades(departamento);
            // Every catalog endpoint maps to DataMaster, so clients get one response shape
            // whatever entity type the service returns.
            List<DataMaster> listado = mapper.Map<List<DataMaster>>(ciudades);

            // The shown code only returns 200; an empty list from the mapping is sent as an empty
            // JSON array, not 404.
            return Ok(listado);
        }

        /// <summary>
        /// Método Get que obtiene la lista de departamentos
        /// </summary>
        [HttpGet("Departamentos")]
        [Produces(MediaTypeNames.Application.Json)]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public ActionResult ObtenerDepartamentos()
        {
            List<Departamento> departamentos = servicioMaestro.ObtenerDepartamentos();
            // Departments list takes no filter, unlike cities, which are scoped by department.
            List<DataMaster> listado = mapper.Map<List<DataMaster>>(departamentos);

            return Ok(listado);
        }

        /// <summary>
        /// Método Get que obtiene la lista de roles del aplicativo
        /// </summary>
        /// <response code="200">Listado de Roles.</response>
        [HttpGet("Roles")]
        [Produces(MediaTypeNames.Application.Json)]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public ActionResult ObtenerRoles()
        {
            // Roles come back as the shared Maestro type rather than a dedicated entity, so the
            // mapper needs a Maestro to DataMaster map.
            List<Maestro> roles = servicioMaestro.ObtenerRoles();
            List<DataMaster> listado = mapper.Map<List<DataMaster>>(roles);

            return Ok(listado);
        }

        /// <summary>
        /// Método Get que obtiene la lista de sexos del aplicativo
        /// </summary>
        [HttpGet("Sexos")]
        [Produces(MediaTypeNames.Application.Json)]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public ActionResult ObtenerSexos()
        {
            List<Sexo> sexos = servicioMaestro.ObtenerSexos();
            List<DataMaster> listado = mapper.Map<List<DataMaster>>(sexos);

            return Ok(listado);
        }

        /// <summary>
        /// Método Get que obtiene la lista de tipos de documento
        /// </summary>
        /// <response code="200">Listado de Tipos de Documentos.</response>
        [HttpGet("TiposDocumento")]
        [Produces(MediaTypeNames.Application.Json)]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status400BadRequest)]
        public ActionResult ObtenerTiposDocumento()
        {
            // Document types also use Maestro, so they share the mapping that roles use.
            List<Maestro> tiposDocumento = servicioMaestro.ObtenerTiposDocumento();
            List<DataMaster> listado = mapper.Map<List<DataMaster>>(tiposDocumento);

            return Ok(listado);
        }
    }
}
