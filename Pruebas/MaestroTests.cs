using System.Net.Http.Json;
using System.Text.Json;

namespace Pruebas
{
    /// <summary>
    /// Checks the catalog endpoints, which answer without a token. Each catalog must be non-empty
    /// and sorted by name in ordinal order, and document types must exclude id 2. The counts and
    /// names of sexes, roles and the cities of department 25 are fixed by the assertions.
    /// </summary>
    public class MaestroTests(Api api) : IClassFixture<Api>
    {
        private async Task<List<JsonElement>> Catalogo(string ruta)
        {
            var lista = await api.CreateClient().GetFromJsonAsync<List<JsonElement>>("api/Maestro/" + ruta);
            Assert.NotEmpty(lista);
            // Compares the names in the order returned with the same names sorted by ordinal code,
            // so any difference in order makes the test fail.
            Assert.Equal(lista.Select(e => e.GetProperty("nombre").GetString()).Order(StringComparer.Ordinal), lista.Select(e => e.GetProperty("nombre").GetString()));
            return lista;
        }

        [Fact]
        public async Task Catalogos_sin_token_ordenados_por_nombre_y_sin_NIT()
        {
            var tiposDocumento = await Catalogo("TiposDocumento");
            Assert.Equal(8, tiposDocumento.Count);
            Assert.DoesNotContain(tiposDocumento, t => t.GetProperty("id").GetInt32() == 2);
            Assert.Equal(2, (await Catalogo("Sexos")).Count);
            Assert.Equal(["Administrador", "Usuario"], (await Catalogo("Roles")).Select(r => r.GetProperty("nombre").GetString()));
            Assert.Contains(await Catalogo("Departamentos"), d => d.GetProperty("id").GetInt32() == 25);
            Assert.Equal(["Chía", "Soacha", "Zipaquirá"], (await Catalogo("Ciudades/25")).Select(c => c.GetProperty("nombre").GetString()));
        }
    }
}
