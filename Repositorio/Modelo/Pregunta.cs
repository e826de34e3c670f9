/*
 * Entity for the pregunta table, which holds only a key; answers to it are reached through
 * RespuestaPreguntaCuestionarioPanas.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("pregunta")]
    public class Pregunta
    {
        [Key]
        public int idpregunta { get; set; }

        public List<RespuestaPreguntaCuestionarioPanas> RespuestasPreguntaCuestionarioPanas { get; set; }
    }
}
