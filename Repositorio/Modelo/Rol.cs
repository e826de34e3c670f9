/*
 * Entity for the rol table; roles attach to users only through the UsuarioRol join rows.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("rol")]
    public class Rol
    {
        [Key]
        public int idrol { get; set; }
        public string nombre { get; set; }

        public List<UsuarioRol> UsuariosRol { get; set; }
    }
}
