/*
 * Entity for the usuario table: a login account belonging to one Persona, with roles through
 * UsuarioRol and the questionnaires it created or last updated.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("usuario")]
    public class Usuario
    {
        [Key]
        public long idusuario { get; set; }
        public long idpersona { get; set; }
        public string nombreusuario { get; set; }
        public string clave { get; set; }
        public bool activo { get; set; }
        /// <summary>
        /// Nullable, unlike the audit dates, so it may hold no date at all.
        /// </summary>
        public DateTime? fechaultimoingreso { get; set; }
        public DateTime fechacreacion { get; set; }
        public long idusuariocreacion { get; set; }
        public DateTime fechaactualizacion { get; set; }
        public long idusuarioactualizacion { get; set; }

        public Persona Persona { get; set; }
        public List<UsuarioRol> UsuariosRol { get; set; }
        /// <summary>
        /// Two inverse lists for CuestionarioPanas, one for each of its creating and updating user
        /// references.
        /// </summary>
        public List<CuestionarioPanas> UsuariosCuestionarioPanasCreacion { get; set; }
        public List<CuestionarioPanas> UsuariosCuestionarioPanasActualizacion { get; set; }
    }
}
