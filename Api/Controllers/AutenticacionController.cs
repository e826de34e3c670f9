using Entidades;
using Microsoft.AspNetCore.Authorization;
using Microsoft.AspNetCore.Http;
using Microsoft.AspNetCore.Mvc;
using System;
using System.Collections.Generic;
using System.IdentityModel.Tokens.Jwt;
using System.Security.Claims;
using Microsoft.Extensions.Configuration;
using Utilidades.Helpers;
using System.Text;
using Api.Models;
using Servicios;
using Entidades.Enumerados;
using Microsoft.IdentityModel.Tokens;

namespace Api.Controllers
{
    /// <summary>
    /// Controlador de manejo de la autenticación.
    /// </summary>
    [Route("api/[controller]")]
    [ApiController]
    public class AutenticacionController : ControllerBase
    {
        /// <summary>
        /// Variable que permite acceder a las configuraciones de la aplicación json
        /// </summary>
        private readonly IConfiguration configuration;

        /// <summary>
        /// Variable que permite acceder al servicio de usuarios
        /// </summary>
        private readonly IServicioUsuario _servicioUsuario;

        /// <summary>
        /// Constructor del controlador de autenticación
        /// </summary>
        public AutenticacionController(IConfiguration config, IServicioUsuario servicioUsuario)
        {
            configuration = config;
            _servicioUsuario = servicioUsuario;
        }

        /// <summary>
        /// Método Post que recibe el parámetro de usuario y contraseña al cual se le aplica lógica antes de responder con un Token
        /// </summary>
        [AllowAnonymous]
        [HttpPost("RequestToken")]
        [ProducesResponseType(StatusCodes.Status200OK)]
        [ProducesResponseType(StatusCodes.Status404NotFound)]
        [ProducesResponseType(StatusCodes.Status401Unauthorized)]
        public ActionResult RequestToken(UsuarioLoginModel userLogin)
        {
            // The lookup is by user name only; the password is checked after a user is found.
            Usuario user = _servicioUsuario.ObtenerUsuario(userLogin.Usuario);

            // An unknown user name answers 404, while a wrong password answers 401.
            if (user == null)
            {
                return NotFound();
            }

            // user.Clave holds the stored form that EncryptData.EncryptText produces, so
            // VerifyText is given the plain password and that stored value.
            if (!EncryptData.VerifyText(userLogin.Clave, user.Clave)) return Unauthorized();

            // UsuariosRol must be loaded on the user; a null list throws at ForEach.
            List<UsuarioRol> roles = user.UsuariosRol;
            DateTime now = DateTime.UtcNow;

            // The Sid claim carries IdUsuario and is what AuthenticationHelper.GetCurrentUser
            // reads back on later requests.
            List<Claim> claims = new List<Claim> {
                new Claim(JwtRegisteredClaimNames.Jti, Guid.NewGuid().ToString()),
                new Claim(JwtRegisteredClaimNames.Iat, DateTimeOffset.UtcNow.ToUnixTimeSeconds().ToString()),
                new Claim(ClaimTypes.Sid, user.IdUsuario.ToString()),
                new Claim(ClaimTypes.Name, userLogin.Usuario)
            };

            roles.ForEach(p =>
            {
                // The role claim is the Rol enum member name, which is what Authorize(Roles = ...)
                // matches. An Id with no member becomes its number and matches no named role.
                claims.Add(new Claim(ClaimTypes.Role, ((Rol)p.Rol.Id).ToString()));
            });
            // HMAC-SHA256 signing key taken from the "SecretKey" setting; tokens validate only
            // where the same key is configured.
            byte[] key = Encoding.ASCII.GetBytes(configuration.GetValue<string>("SecretKey"));
            // Tokens last 12 hours. The start time "now" and this expiry come from separate UtcNow
            // calls.
            DateTime utcExpired = DateTime.UtcNow.AddHours(12);

            JwtSecurityTokenHandler handler = new JwtSecurityTokenHandler();
            SymmetricSecurityKey securityKey = new SymmetricSecurityKey(key);
            SigningCredentials credential = new SigningCredentials(securityKey, SecurityAlgorithms.HmacSha256);

            // Issuer and audience are null, so the token carries no iss or aud claim.
            return Ok(new RespuestaModel<string>(handler.WriteToken(new JwtSecurityToken(null, null, claims, now, utcExpired, credential))));
        }
    }
}
