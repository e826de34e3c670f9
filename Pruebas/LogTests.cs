using System.Net;
using System.Net.Http.Json;

namespace Pruebas
{
    /// <summary>
    /// Checks that an exception thrown inside an action becomes a 500 response and is written by
    /// LogFilterAttribute to the log file in the logs folder under the test binaries. The test
    /// records the file length before the call and reads only what was appended after it, so older
    /// entries can't satisfy the assertions.
    /// </summary>
    public class LogTests(Api api) : IClassFixture<Api>
    {
        [Fact]
        public async Task Una_excepcion_responde_500_y_queda_en_el_archivo_de_log()
        {
            var archivo = Path.Combine(AppContext.BaseDirectory, "logs", "eMoodCheck.log");
            var antes = File.Exists(archivo) ? new FileInfo(archivo).Length : 0;
            var cliente = await api.Cliente();

            // This request is expected to throw inside the action, which produces both the 500
            // status and the log entry.
            var respuesta = await cliente.PutAsJsonAsync("api/CuestionarioPanas/Terminar/999999999", new { id = 999999999 });

            Assert.Equal(HttpStatusCode.InternalServerError, respuesta.StatusCode);
            // The file is opened with FileShare.ReadWrite because the logger may still hold it
            // open for writing.
            using var lector = new StreamReader(new FileStream(archivo, FileMode.Open, FileAccess.Read, FileShare.ReadWrite));
            lector.BaseStream.Seek(antes, SeekOrigin.Begin);
            var nuevo = lector.ReadToEnd();
            Assert.Contains("ERROR Api.Attributes.LogFilterAttribute - Object reference not set", nuevo);
            // The new entry must also contain TerminarAtencionCuestionarioPanas, which ties it to
            // this request.
            Assert.Contains("TerminarAtencionCuestionarioPanas", nuevo);
        }
    }
}
