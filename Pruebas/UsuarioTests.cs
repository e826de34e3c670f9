using System.Net;
using System.Net.Http.Json;
using System.Security.Cryptography;
using System.Text.Json;
using Microsoft.Extensions.DependencyInjection;

namespace Pruebas
{
    /// <summary>
    /// Exercises the user endpoints: create, read, update, listing, delete, role-based access,
    /// password storage and duplicate usernames. Usuario builds the request body with a nested
    /// person from Api.Persona, and each test uses unique usernames and documents so its rows can
    /// be found among older data. The password test also reads and rewrites stored password values
    /// through a DbContext taken from a DI scope.
    /// </summary>
    public class UsuarioTests(Api api) : IClassFixture<Api>
    {
        /// <summary>
        /// By default every user gets the same password and first name. Roles are a list of role
        /// ids; the 403 test below treats role 2 as the plain user role.
        /// </summary>
        private static object Usuario(string nombreUsuario, string documento, int[] roles, long idUsuario = 0, string clave = "Clave#1", string primerNombre = "Ana")
        {
            return new
            {
                idUsuario, nombreUsuario, clave, activo = true, roles,
                persona = Api.Persona(documento, primerNombre: primerNombre)
            };
        }

        private static async Task<long> Crear(HttpClient cliente, object usuario)
        {
            return (await Api.Json(await cliente.PostAsJsonAsync("api/Usuario", usuario))).GetProperty("idUsuario").GetInt64();
        }

        /// <summary>
        /// Reads a user's role ids from the single-user endpoint.
        /// </summary>
        private static async Task<int[]> Roles(HttpClient cliente, long id)
        {
            return (await Api.Json(await cliente.GetAsync($"api/Usuario/{id}"))).GetProperty("roles").EnumerateArray().Select(r => r.GetInt32()).ToArray();
        }

        [Fact]
        public async Task Crear_consultar_actualizar_listar_y_eliminar_un_usuario()
        {
            var cliente = await api.Cliente();
            var nombre = "u" + Api.Unico();
            var documento = Api.Unico();

            var id = await Crear(cliente, Usuario(nombre, documento, [2]));
            var consultado = await Api.Json(await cliente.GetAsync($"api/Usuario/{id}"));
            Assert.Equal(nombre, consultado.GetProperty("nombreUsuario").GetString());
            Assert.Equal(documento, consultado.GetProperty("persona").GetProperty("numeroDocumento").GetString());
            Assert.Equal(new[] { 2 }, await Roles(cliente, id));

            // In one request, the update renames the user, switches it to role 1 and changes the
            // nested person's first name.
            await Api.Json(await cliente.PutAsJsonAsync($"api/Usuario/{id}", Usuario(nombre + "x", documento, [1], id, primerNombre: "Eva")));
            Assert.Equal("Eva", (await Api.Json(await cliente.GetAsync($"api/Usuario/{id}"))).GetProperty("persona").GetProperty("primerNombre").GetString());

            var columnas = new[] { "NombreUsuario", "NumeroDocumento", "PrimerNombre", "SegundoNombre", "PrimerApellido", "SegundoApellido" };
            // Position 0 filters by username, which the update changed to end in x, so a single
            // match shows the rename was stored.
            var listado = await Api.Json(await cliente.PostAsJsonAsync("api/Usuario/ObtenerUsuarios", Api.Listado(columnas, new() { [0] = nombre + "x" })));
            Assert.Equal(1, listado.GetProperty("recordsTotal").GetInt32());
            Assert.Equal(id, listado.GetProperty("data")[0].GetProperty("idUsuario").GetInt64());

            (await cliente.DeleteAsync($"api/Usuario/{id}")).EnsureSuccessStatusCode();
            // After the delete, reading the same user gives 404.
            Assert.Equal(HttpStatusCode.NotFound, (await cliente.GetAsync($"api/Usuario/{id}")).StatusCode);
        }

        [Fact]
        public async Task El_listado_ordena_todos_los_usuarios_antes_de_tomar_la_pagina()
        {
            var cliente = await api.Cliente();
            var nombre = Api.Unico();
            var a = await Crear(cliente, Usuario("u" + Api.Unico(), Api.Unico(), [2], primerNombre: nombre + "a"));
            var z = await Crear(cliente, Usuario("u" + Api.Unico(), Api.Unico(), [2], primerNombre: nombre + "z"));
            var m = await Crear(cliente, Usuario("u" + Api.Unico(), Api.Unico(), [2], primerNombre: nombre + "m"));

            var columnas = new[] { "NombreUsuario", "NumeroDocumento", "PrimerNombre", "SegundoNombre", "PrimerApellido", "SegundoApellido" };
            // Sorts by column 2, the first name, with 2 rows per page. The names end in a, z and
            // m, so page 0 must be a then m and page 1 must be z.
            async Task<long[]> Pagina(int pagina) => Api.Ids(await Api.Json(await cliente.PostAsJsonAsync("api/Usuario/ObtenerUsuarios", Api.Listado(columnas, new() { [2] = nombre }, 2, "asc", pagina, 2))), "idUsuario");
            Assert.Equal([a, m], await Pagina(0));
            Assert.Equal([z], await Pagina(1));
        }

        [Fact]
        public async Task Un_usuario_con_rol_Usuario_ingresa_con_su_clave_y_recibe_403_en_usuarios()
        {
            var administrador = await api.Cliente();
            var nombre = "u" + Api.Unico();
            var documento = Api.Unico();
            // The administrator creates a role 2 user with a known password, and the test then
            // logs in as that user.
            var id = await Crear(administrador, Usuario(nombre, documento, [2], clave: "Secreta#9"));

            var cliente = await api.Cliente(nombre, "Secreta#9");

            // A role 2 user still reaches the person endpoint, while every user endpoint below
            // must answer 403.
            Assert.Equal(HttpStatusCode.OK, (await cliente.GetAsync($"api/Persona/NumeroDocumento/{documento}")).StatusCode);
            var respuestas = new[]
            {
                await cliente.GetAsync($"api/Usuario/{id}"),
                await cliente.PostAsJsonAsync("api/Usuario", Usuario("u" + Api.Unico(), Api.Unico(), [1])),
                await cliente.PutAsJsonAsync($"api/Usuario/{id}", Usuario(nombre, documento, [1], id)),
                await cliente.PostAsJsonAsync("api/Usuario/ObtenerUsuarios", new { }),
                await cliente.DeleteAsync($"api/Usuario/{id}")
            };
            // The status is 403 rather than 401 because the token is valid but lacks the role
            // these user endpoints accept.
            Assert.All(respuestas, r => Assert.Equal(HttpStatusCode.Forbidden, r.StatusCode));
        }

        [Fact]
        public async Task La_misma_clave_se_guarda_distinta_en_cada_usuario_y_una_clave_guardada_como_SHA256_sigue_ingresando()
        {
            var cliente = await api.Cliente();
            var nombres = new[] { "u" + Api.Unico(), "u" + Api.Unico() };
            // Both users get the same password, and each can log in with it.
            foreach (var nombre in nombres)
            {
                await Crear(cliente, Usuario(nombre, Api.Unico(), [2], clave: "Misma#1"));
                Assert.Equal(HttpStatusCode.OK, (await api.Ingresar(nombre, "Misma#1")).StatusCode);
            }

            using var alcance = api.Services.CreateScope();
            var usuarios = alcance.ServiceProvider.GetRequiredService<Repositorio.ApplicationDbContext>().Usuarios.Where(u => nombres.Contains(u.nombreusuario)).ToList();
            // The stored values differ for the same password, so the stored form is not the
            // password's hash alone.
            Assert.NotEqual(usuarios[0].clave, usuarios[1].clave);

            // Overwrites the first user's stored value with the lower-case hex SHA-256 of the
            // password, a stored form the login must still accept.
            usuarios[0].clave = Convert.ToHexStringLower(SHA256.HashData("Misma#1"u8));
            // Resolved from the same scope, so this is the context that tracked the change above
            // and saves it.
            alcance.ServiceProvider.GetRequiredService<Repositorio.ApplicationDbContext>().SaveChanges();
            Assert.Equal(HttpStatusCode.OK, (await api.Ingresar(usuarios[0].nombreusuario, "Misma#1")).StatusCode);
            // A wrong password checked against the SHA-256 value must still fail with 401.
            Assert.Equal(HttpStatusCode.Unauthorized, (await api.Ingresar(usuarios[0].nombreusuario, "Otra#1")).StatusCode);
        }

        [Fact]
        public async Task Un_nombre_de_usuario_repetido_responde_400_con_su_mensaje()
        {
            var cliente = await api.Cliente();
            var nombre = "u" + Api.Unico();
            await Crear(cliente, Usuario(nombre, Api.Unico(), [2]));
            var otro = await Crear(cliente, Usuario("u" + Api.Unico(), Api.Unico(), [2]));

            // Reusing an existing username, both when creating and when updating another user,
            // must give 400 with a message that names the username.
            var alCrear = await cliente.PostAsJsonAsync("api/Usuario", Usuario(nombre, Api.Unico(), [2]));
            var alActualizar = await cliente.PutAsJsonAsync($"api/Usuario/{otro}", Usuario(nombre, Api.Unico(), [2], otro));

            foreach (var respuesta in new[] { alCrear, alActualizar })
            {
                Assert.Equal(HttpStatusCode.BadRequest, respuesta.StatusCode);
                Assert.Contains(nombre, (await respuesta.Content.ReadFromJsonAsync<JsonElement>()).GetProperty("mensaje").GetString());
            }
        }

        [Fact]
        public async Task Actualizar_quita_los_roles_retirados_y_sin_clave_conserva_la_anterior()
        {
            var cliente = await api.Cliente();
            var nombre = "u" + Api.Unico();
            var documento = Api.Unico();
            var id = await Crear(cliente, Usuario(nombre, documento, [1, 2]));

            // Sends an empty password and cuts the roles to [2]. The role list is replaced, and
            // the default password from Usuario still logs in.
            await Api.Json(await cliente.PutAsJsonAsync($"api/Usuario/{id}", Usuario(nombre, documento, [2], id, clave: "")));

            Assert.Equal(new[] { 2 }, await Roles(cliente, id));
            Assert.Equal(HttpStatusCode.OK, (await api.Ingresar(nombre, "Clave#1")).StatusCode);
        }

        [Fact]
        public async Task Crear_un_usuario_con_el_documento_de_una_persona_existente_la_reusa()
        {
            var cliente = await api.Cliente();
            var documento = Api.Unico();
            var idPersona = await Api.CrearPersona(cliente, documento);

            // The document matches an existing person, so creation links that person instead of
            // adding another and updates its first name.
            await Crear(cliente, Usuario("u" + Api.Unico(), documento, [2], primerNombre: "Rosa"));

            var persona = await Api.Json(await cliente.GetAsync($"api/Persona/NumeroDocumento/{documento}"));
            Assert.Equal(idPersona, persona.GetProperty("idPersona").GetInt64());
            Assert.Equal("Rosa", persona.GetProperty("primerNombre").GetString());
        }
    }
}
