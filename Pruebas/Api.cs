/*
 * Boots the API in memory through WebApplicationFactory and gives tests helpers for logging in,
 * building bearer-authenticated clients, reading JSON replies and building request bodies for
 * people and DataTables listings. Unico produces values unlikely to match rows already stored in
 * the database. Cliente depends on Ingresar and Json: it logs in, reads the token from the datos
 * property of the reply and sets it on a new client.
 */
using System.Net.Http.Headers;
using System.Net.Http.Json;
using System.Text.Json;
using Microsoft.AspNetCore.Mvc.Testing;

namespace Pruebas
{
    /// <summary>
    /// La API tal como la arma Program.cs, sobre la base de datos que inicia BaseDatos/iniciar.sh.
    /// </summary>
    public class Api : WebApplicationFactory<Program>
    {
        public const string Administrador = "admin";
        public const string ClaveAdministrador = "Admin2026*";

        public Task<HttpResponseMessage> Ingresar(string usuario, string clave)
        {
            return CreateClient().PostAsJsonAsync("api/Autenticacion/RequestToken", new { usuario, clave });
        }

        /// <summary>
        /// Each call logs in again. A failed login throws from Json through
        /// EnsureSuccessStatusCode, so no unauthenticated client is returned.
        /// </summary>
        public async Task<HttpClient> Cliente(string usuario = Administrador, string clave = ClaveAdministrador)
        {
            var respuesta = await Ingresar(usuario, clave);
            var cliente = CreateClient();
            cliente.DefaultRequestHeaders.Authorization = new AuthenticationHeaderValue("Bearer", (await Json(respuesta)).GetProperty("datos").GetString());
            return cliente;
        }

        /// <summary>
        /// Throws HttpRequestException for any non-success status, so callers that expect an error
        /// status must read StatusCode directly.
        /// </summary>
        public static async Task<JsonElement> Json(HttpResponseMessage respuesta)
        {
            return await respuesta.EnsureSuccessStatusCode().Content.ReadFromJsonAsync<JsonElement>();
        }

        /// <summary>
        /// Takes the first 16 of the 32 hex digits of a new GUID without dashes; tests use it for
        /// documents, surnames and usernames.
        /// </summary>
        public static string Unico()
        {
            return Guid.NewGuid().ToString("N")[..16];
        }

        /// <summary>
        /// An anonymous object whose camelCase property names match the person request body.
        /// Document type and sex are fixed at 1 and the birth date is fixed, while the default
        /// idPersona of 0 is used when creating.
        /// </summary>
        public static object Persona(string documento, string primerApellido = "Prueba", long idPersona = 0, string primerNombre = "Ana", int idCiudad = 5001)
        {
            return new { idPersona, idTipoDocumento = 1, numeroDocumento = documento, primerNombre, segundoNombre = "", primerApellido, segundoApellido = "", fechaNacimiento = "1990-01-01", idSexo = 1, idCiudad };
        }

        public static async Task<long> CrearPersona(HttpClient cliente, string documento, string primerApellido = "Prueba")
        {
            return (await Json(await cliente.PostAsJsonAsync("api/Persona", Persona(documento, primerApellido)))).GetProperty("idPersona").GetInt64();
        }

        public static long[] Ids(JsonElement listado, string propiedad)
        {
            return listado.GetProperty("data").EnumerateArray().Select(e => e.GetProperty(propiedad).GetInt64()).ToArray();
        }

        /// <summary>
        /// Petición de DataTables: una columna por nombre, con el filtro que indique su posición.
        /// </summary>
        public static object Listado(string[] columnas, Dictionary<int, string> filtros, int columnaOrden = 0, string direccion = "asc", int pagina = 0, int tamano = 50)
        {
            return new
            {
                draw = 1,
                start = pagina,
                length = tamano,
                columns = columnas.Select((data, i) => new { data, search = new { value = filtros.GetValueOrDefault(i, "") } }),
                order = new[] { new { column = columnaOrden, dir = direccion } }
            };
        }
    }
}
