/*
 * Credentials posted to request a token: a username and the password text.
 */
namespace Api.Models
{
    public class UsuarioLoginModel
    {
        public string Usuario { get; set; }
        public string Clave { get; set; }
    }
}
