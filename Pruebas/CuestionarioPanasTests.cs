using System.Net;
using System.Net.Http.Json;
using System.Text.Json;

namespace Pruebas
{
    /// <summary>
    /// Exercises the questionnaire endpoints end to end: creating, updating, finishing and reading
    /// one record, and the DataTables listing with filters, date range, sort direction and paging.
    /// Each test creates its own person with a unique document or surname and filters the listing
    /// by it, so rows left by other tests don't change the counts. Crear and Listado wrap the POST
    /// calls, and their replies are read through Api.Json.
    /// </summary>
    public class CuestionarioPanasTests(Api api) : IClassFixture<Api>
    {
        /// <summary>
        /// The column order fixes the filter keys: 2 is the document number, 5 the first surname,
        /// and the two Fecha entries at 9 and 10 carry the start and end of the date range.
        /// </summary>
        private static readonly string[] Columnas = ["Id", "TipoDocumento", "NumeroDocumento", "PrimerNombre", "SegundoNombre", "PrimerApellido", "SegundoApellido", "Sexo", "Estado", "Fecha", "Fecha"];

        private static async Task<long> Crear(HttpClient cliente, long idPersona, Dictionary<int, int> respuestas)
        {
            // Every record is created in state 1; the later checks expect state 2 after an update
            // and state 3 after finishing.
            return (await Api.Json(await cliente.PostAsJsonAsync("api/CuestionarioPanas", new { idPersona, idEstado = 1, respuestas }))).GetProperty("id").GetInt64();
        }

        private static async Task<JsonElement> Listado(HttpClient cliente, Dictionary<int, string> filtros, string direccion = "asc", int columnaOrden = 0, int pagina = 0, int tamano = 50)
        {
            return await Api.Json(await cliente.PostAsJsonAsync("api/CuestionarioPanas/Listado", Api.Listado(Columnas, filtros, columnaOrden, direccion, pagina, tamano)));
        }

        private static long[] Ids(JsonElement listado)
        {
            return Api.Ids(listado, "id");
        }

        [Fact]
        public async Task Crear_actualizar_terminar_consultar_y_listar_un_cuestionario()
        {
            var cliente = await api.Cliente();
            var documento = Api.Unico();
            var idPersona = await Api.CrearPersona(cliente, documento);

            // The update below sends an empty answer dictionary, yet the score check later still
            // expects 7, which holds only if these two answers survive that update.
            var id = await Crear(cliente, idPersona, new() { [1] = 3, [2] = 4 });
            await Api.Json(await cliente.PutAsJsonAsync($"api/CuestionarioPanas/{id}", new { id, idPersona, idEstado = 2, respuestas = new Dictionary<int, int>() }));
            Assert.Equal(2, (await Api.Json(await cliente.GetAsync($"api/CuestionarioPanas/{id}"))).GetProperty("estado").GetProperty("id").GetInt32());
            // Finishing needs only the id; the read below expects state 3, and the listing shows
            // it as Terminada.
            await Api.Json(await cliente.PutAsJsonAsync($"api/CuestionarioPanas/Terminar/{id}", new { id }));

            var cuestionario = await Api.Json(await cliente.GetAsync($"api/CuestionarioPanas/{id}"));
            Assert.Equal(3, cuestionario.GetProperty("estado").GetProperty("id").GetInt32());
            Assert.Equal(documento, cuestionario.GetProperty("persona").GetProperty("numeroDocumento").GetString());
            // Sums the puntaje of every stored answer; 7 is the total expected for the two answers
            // created above.
            Assert.Equal(7m, cuestionario.GetProperty("respuestasPregunta").EnumerateArray().Sum(r => r.GetProperty("respuesta").GetProperty("puntaje").GetDecimal()));

            // The filter at position 2 is this test's unique document number, so exactly one row
            // is expected.
            var listado = await Listado(cliente, new() { [2] = documento });
            Assert.Equal(1, listado.GetProperty("recordsTotal").GetInt32());
            Assert.Equal("Terminada", listado.GetProperty("data")[0].GetProperty("estado").GetString());
            // The person was created with idSexo 1, which the listing reports as Femenino.
            Assert.Equal("Femenino", listado.GetProperty("data")[0].GetProperty("sexo").GetString());
        }

        [Fact]
        public async Task Actualizar_reemplaza_la_respuesta_cambiada_y_agrega_la_nueva()
        {
            var cliente = await api.Cliente();
            var idPersona = await Api.CrearPersona(cliente, Api.Unico());
            var id = await Crear(cliente, idPersona, new() { [1] = 3, [2] = 4 });

            // Question 1 changes from answer 3 to answer 5, question 3 is new, and question 2 is
            // not sent.
            await Api.Json(await cliente.PutAsJsonAsync($"api/CuestionarioPanas/{id}", new { id, idPersona, idEstado = 2, respuestas = new Dictionary<int, int> { [1] = 5, [3] = 1 } }));

            var respuestas = (await Api.Json(await cliente.GetAsync($"api/CuestionarioPanas/{id}"))).GetProperty("respuestasPregunta").EnumerateArray()
                .ToDictionary(r => r.GetProperty("pregunta").GetProperty("id").GetInt32(), r => r.GetProperty("respuesta").GetProperty("id").GetInt32());
            // Question 2 keeps answer 4, so an update merges answers by question id instead of
            // replacing the whole set.
            Assert.Equal(new Dictionary<int, int> { [1] = 5, [2] = 4, [3] = 1 }, respuestas);
        }

        [Fact]
        public async Task El_listado_filtra_por_rango_de_fechas()
        {
            var cliente = await api.Cliente();
            var documento = Api.Unico();
            var id = await Crear(cliente, await Api.CrearPersona(cliente, documento), new() { [1] = 1 });
            // Date filters are sent as yyyy-MM-dd text, and the record is expected to carry
            // today's date.
            var hoy = DateTime.Today.ToString("yyyy-MM-dd");

            // Positions 9 and 10 are the range start and end; a range from today to today must
            // still include the record created today.
            Assert.Equal([id], Ids(await Listado(cliente, new() { [2] = documento, [9] = hoy, [10] = hoy })));
            // A start of tomorrow excludes the record, and on the next line an end of yesterday
            // excludes it too, so each bound is applied on its own.
            Assert.Empty(Ids(await Listado(cliente, new() { [2] = documento, [9] = DateTime.Today.AddDays(1).ToString("yyyy-MM-dd") })));
            Assert.Empty(Ids(await Listado(cliente, new() { [2] = documento, [10] = DateTime.Today.AddDays(-1).ToString("yyyy-MM-dd") })));
        }

        [Fact]
        public async Task El_listado_ordena_en_la_direccion_pedida()
        {
            var cliente = await api.Cliente();
            var documento = Api.Unico();
            var idPersona = await Api.CrearPersona(cliente, documento);
            // Two records for the same person. Sorting by column 0, the Id, must return them in
            // creation order when ascending and reversed when descending.
            var primero = await Crear(cliente, idPersona, new() { [1] = 1 });
            var segundo = await Crear(cliente, idPersona, new() { [1] = 2 });

            Assert.Equal([primero, segundo], Ids(await Listado(cliente, new() { [2] = documento }, "asc")));
            Assert.Equal([segundo, primero], Ids(await Listado(cliente, new() { [2] = documento }, "desc")));
        }

        [Fact]
        public async Task El_listado_ordena_todos_los_cuestionarios_antes_de_tomar_la_pagina()
        {
            var cliente = await api.Cliente();
            var apellido = Api.Unico();
            var a = await Crear(cliente, await Api.CrearPersona(cliente, Api.Unico(), apellido + "a"), new() { [1] = 1 });
            var z = await Crear(cliente, await Api.CrearPersona(cliente, Api.Unico(), apellido + "z"), new() { [1] = 1 });
            var m = await Crear(cliente, await Api.CrearPersona(cliente, Api.Unico(), apellido + "m"), new() { [1] = 1 });

            // Sorts by column 5, the first surname, with 2 rows per page. The surnames end in a, z
            // and m, so page 0 must be a then m, which holds only if all matching rows are sorted
            // before the page is taken.
            Assert.Equal([a, m], Ids(await Listado(cliente, new() { [5] = apellido }, "asc", 5, 0, 2)));
            // Page 1 at size 2 holds only the third row, z.
            Assert.Equal([z], Ids(await Listado(cliente, new() { [5] = apellido }, "asc", 5, 1, 2)));
        }

        [Fact]
        public async Task Identificadores_errados_responden_400_y_los_que_no_existen_404()
        {
            var cliente = await api.Cliente();

            // A body id that differs from the route id gives 400, and so does id 0, while a
            // positive id with no record gives 404.
            Assert.Equal(HttpStatusCode.BadRequest, (await cliente.PutAsJsonAsync("api/CuestionarioPanas/1", new { id = 2, idPersona = 1, idEstado = 1, respuestas = new { } })).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await cliente.PutAsJsonAsync("api/CuestionarioPanas/Terminar/1", new { id = 2 })).StatusCode);
            Assert.Equal(HttpStatusCode.BadRequest, (await cliente.GetAsync("api/CuestionarioPanas/0")).StatusCode);
            Assert.Equal(HttpStatusCode.NotFound, (await cliente.GetAsync("api/CuestionarioPanas/999999999")).StatusCode);
        }
    }
}
