using System.Net;

namespace Pruebas
{
    /// <summary>
    /// Checks the login endpoint and that protected controllers need a bearer token. A valid
    /// administrator token opens the user endpoint and no token gives 401. An unknown user gives
    /// 404 and a wrong password gives 401.
    /// </summary>
    public class AutenticacionTests(Api api) : IClassFixture<Api>
    {
        [Fact]
        public async Task Ingreso_del_administrador_da_un_token_que_abre_sus_controladores()
        {
            var cliente = await api.Cliente();

            Assert.Equal(HttpStatusCode.OK, (await cliente.GetAsync("api/Usuario/1")).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await api.CreateClient().GetAsync("api/Usuario/1")).StatusCode);
        }

        [Fact]
        public async Task Ingreso_rechaza_usuario_desconocido_y_clave_errada()
        {
            Assert.Equal(HttpStatusCode.NotFound, (await api.Ingresar("no-" + Api.Unico(), "x")).StatusCode);
            Assert.Equal(HttpStatusCode.Unauthorized, (await api.Ingresar(Api.Administrador, "errada")).StatusCode);
        }
    }
}
