/*
 * Join entity linking users and roles many to many; its composite key of idusuario and idrol lets
 * a user hold each role at most once.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace Modelo
{
    [Table("usuariorol")]
    [PrimaryKey(nameof(idusuario), nameof(idrol))]
    public class UsuarioRol
    {
        public long idusuario { get; set; }
        public int idrol { get; set; }

        public Usuario Usuario { get; set; }
        public Rol Rol { get; set; }
    }
}
