/*
 * A user create or update request: account fields, nested person data and the role ids the user
 * should hold.
 */
namespace Api.Models
{
    public class UsuarioUpdateModel
    {
        public long IdUsuario { get; set; }
        public string NombreUsuario { get; set; }
        public string Clave { get; set; }
        public bool Activo { get; set; }
        public PersonaUsuarioModel Persona { get; set; }
        public List<int> Roles { get; set; }
    }
}
