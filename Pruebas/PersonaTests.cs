using System.Net;
using System.Net.Http.Json;
using Api.Extensions;
using Microsoft.Extensions.DependencyInjection;

namespace Pruebas
{
    /// <summary>
    /// Exercises the person endpoints, plus two pieces of server code called directly: the
    /// WhereDynamic extension on the Personas set and the NombreCompleto property of the Persona
    /// entity. The HTTP tests create people with unique documents and surnames so that filters pick
    /// out only their rows. They check the create and update replies, lookups by id and by
    /// document, the 400 and 404 cases, the surname filter and paging after a full sort.
    /// </summary>
    public class PersonaTests(Api api) : IClassFixture<Api>
    {
        /// <summary>
        /// The column order fixes the filter keys: 1 is the document number and 4 the first
        /// surname.
        /// </summary>
        private static readonly string[] Columnas = ["IdPersona", "NumeroDocumento", "PrimerNombre", "SegundoNombre", "PrimerApellido", "SegundoApellido"];

        [Fact]
        public async Task Crear_actualizar_consultar_buscar_por_documento_y_listar_una_persona()
        {
            var cliente = await api.Cliente();
            var documento = Api.Unico();

            // Creation replies with the stored person, including names looked up from the ids
            // sent: type 1, sex 1 and city 5001 come back as the values asserted below.
            var creada = await Api.Json(await cliente.PostAsJsonAsync("api/Persona", Api.Persona(documento)));
            var id = creada.GetProperty("idPersona").GetInt64();
            Assert.True(id > 0);
            Assert.Equal("Cédula de ciudadanía", creada.GetProperty("tipoDocumento").GetString());
            Assert.Equal("Femenino", creada.GetProperty("sexo").GetString());
            Assert.Equal("Medellín", creada.GetProperty("ciudad").GetString());
            Assert.Equal("Antioquia", creada.GetProperty("departamento").GetString());

            // The update changes the first name and moves the person to city 76001; the read below
            // checks that the department follows the new city.
            await Api.Json(await cliente.PutAsJsonAsync($"api/Persona/{id}", Api.Persona(documento, idPersona: id, primerNombre: "Lina", idCiudad: 76001)));

            var consultada = await Api.Json(await cliente.GetAsync($"api/Persona/{id}"));
            Assert.Equal("Lina", consultada.GetProperty("primerNombre").GetString());
            Assert.Equal("Valle del Cauca", consultada.GetProperty("departamento").GetString());
            Assert.Equal(id, (await Api.Json(await cliente.GetAsync($"api/Persona/NumeroDocumento/{documento}"))).GetProperty("idPersona").GetInt64());

            var listado = await Api.Json(await cliente.PostAsJsonAsync("api/Persona/Personas", Api.Listado(Columnas, new() { [1] = documento })));
            Assert.Equal(1, listado.GetProperty("recordsTotal").GetInt32());
            // The full name joins only the first name and first surname, because the second ones
            // were sent empty.
            Assert.Equal("Lina Prueba", listado.GetProperty("data")[0].GetProperty("nombreCompleto").GetString());
        }

        [Fact]
        public async Task Identificadores_errados_responden_400_y_los_que_no_existen_404()
        {
            var cliente = await api.Cliente();

            // Route id 1 with body id 2 gives 400, and id 0 gives 400 too, while a positive id or
            // a document with no record gives 404.
            Assert.Equal(HttpStatusCode.BadRequest, (await cliente.PutAsJsonAsync("api/Persona/1", Api.Persona(Api.Unico(), idPersona: 2))).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await cliente.GetAsync("api/Persona/0")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await cliente.GetAsync("api/Persona/999999999")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await cliente.GetAsync("api/Persona/NumeroDocumento/" + Api.Unico())).StatusCode);
        }

        [Fact]
        public async Task El_filtro_por_apellido_excluye_a_las_demas_personas()
        {
            var cliente = await api.Cliente();
            var apellido = Api.Unico();
            var id = await Api.CrearPersona(cliente, Api.Unico(), apellido);
            // A second person with another random surname must not appear in the filtered listing.
            await Api.CrearPersona(cliente, Api.Unico(), Api.Unico());

            // The filter is sent in upper case, so a match shows the surname filter ignores case.
            var listado = await Api.Json(await cliente.PostAsJsonAsync("api/Persona/Personas", Api.Listado(Columnas, new() { [4] = apellido.ToUpper() })));

            Assert.Equal(1, listado.GetProperty("recordsTotal").GetInt32());
            Assert.Equal(id, listado.GetProperty("data")[0].GetProperty("idPersona").GetInt64());
        }

        [Fact]
        public async Task El_listado_ordena_todas_las_personas_antes_de_tomar_la_pagina()
        {
            var cliente = await api.Cliente();
            var apellido = Api.Unico();
            var a = await Api.CrearPersona(cliente, Api.Unico(), apellido + "a");
            var z = await Api.CrearPersona(cliente, Api.Unico(), apellido + "z");
            var m = await Api.CrearPersona(cliente, Api.Unico(), apellido + "m");

            // Sorts by column 4, the first surname, with 2 rows per page. The surnames end in a, z
            // and m, so page 0 is a then m and page 1 is z, which requires sorting every match
            // before paging.
            async Task<long[]> Pagina(int pagina) => Api.Ids(await Api.Json(await cliente.PostAsJsonAsync("api/Persona/Personas", Api.Listado(Columnas, new() { [4] = apellido }, 4, "asc", pagina, 2))), "idPersona");
            Assert.Equal([a, m], await Pagina(0));
            Assert.Equal([z], await Pagina(1));
        }

        [Fact]
        public async Task WhereDynamic_busca_el_texto_en_una_consulta_de_la_base_de_datos()
        {
            var cliente = await api.Cliente();
            var apellido = Api.Unico();
            var id = await Api.CrearPersona(cliente, Api.Unico(), apellido);

            // The DI scope supplies a DbContext for querying the database directly, outside the
            // HTTP pipeline.
            using var alcance = api.Services.CreateScope();
            var personas = alcance.ServiceProvider.GetRequiredService<Repositorio.ApplicationDbContext>().Personas;
            // WhereDynamic is called on the Personas query with the upper-case surname and must
            // return only this person's id.
            Assert.Equal([id], personas.WhereDynamic(apellido.ToUpper()).Select(p => p.idpersona).ToList());
        }

        [Fact]
        public void NombreCompleto_incluye_solo_los_segundos_nombres_que_hay()
        {
            // Runs in memory with no HTTP. The last step sets SegundoNombre to an empty string and
            // expects it to be skipped just like a missing value.
            var persona = new Entidades.Persona { PrimerNombre = "Ana", PrimerApellido = "Gil" };
            Assert.Equal("Ana Gil", persona.NombreCompleto);
            persona.SegundoNombre = "Sofía";
            Assert.Equal("Ana Sofía Gil", persona.NombreCompleto);
            persona.SegundoApellido = "Paz";
            Assert.Equal("Ana Sofía Gil Paz", persona.NombreCompleto);
            persona.SegundoNombre = "";
            Assert.Equal("Ana Gil Paz", persona.NombreCompleto);
        }
    }
}
