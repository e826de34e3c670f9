/*
 * Entity for the respuesta table: an answer option whose decimal puntaje is the score it carries
 * wherever it is chosen.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("respuesta")]
    public class Respuesta
    {
        [Key]
        public int idrespuesta { get; set; }
        public decimal puntaje { get; set; }

        public List<RespuestaPreguntaCuestionarioPanas> RespuestasPreguntaCuestionarioPanas { get; set; }
    }
}
