/*
 * Entity for the cuestionariopanas table: one questionnaire taken by a Persona, with a state,
 * audit fields naming the creating and updating users, and its answers per question.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("cuestionariopanas")]
    public class CuestionarioPanas
    {
        [Key]
        public long idcuestionario { get; set; }
        public long idpersona { get; set; }
        public int idestado { get; set; }
        public DateTime fechacreacion { get; set; }
        public long idusuariocreacion { get; set; }
        public DateTime fechaactualizacion { get; set; }
        public long idusuarioactualizacion { get; set; }

        public Persona Persona { get; set; }
        public EstadoAtencion EstadoAtencion { get; set; }
        /// <summary>
        /// Both audit users point at Usuario, which keeps one inverse list for each of the two.
        /// </summary>
        public Usuario UsuarioCreacion { get; set; }
        public Usuario UsuarioActualizacion { get; set; }
        public List<RespuestaPreguntaCuestionarioPanas> RespuestasPreguntasCuestionarioPanas { get; set; }
    }
}
