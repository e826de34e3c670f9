using System.Security.Claims;
using Microsoft.AspNetCore.Http;

namespace Api.Helpers
{
    public class AuthenticationHelper
    {
        /// <summary>
        /// Obtiene el usuario que hace la petición, con el identificador que lleva el token en su claim Sid.
        /// </summary>
        public static Entidades.Usuario GetCurrentUser(HttpContext httpContext)
        {
            // Throws when the Sid claim is missing or not a number; the returned Usuario carries
            // only IdUsuario.
            return new Entidades.Usuario { IdUsuario = long.Parse(httpContext.User.FindFirst(ClaimTypes.Sid).Value) };
        }
    }
}
