/*
 * Join entity storing one chosen answer per question per questionnaire.
 */
using System.ComponentModel.DataAnnotations.Schema;
using Microsoft.EntityFrameworkCore;

namespace Modelo
{
    [Table("respuestapreguntacuestionariopanas")]
    [PrimaryKey(nameof(idcuestionario), nameof(idpregunta))]
    public class RespuestaPreguntaCuestionarioPanas
    {
        public long idcuestionario { get; set; }
        public int idpregunta { get; set; }
        public int idrespuesta { get; set; }

        public CuestionarioPanas CuestionarioPanas { get; set; }
        public Pregunta Pregunta { get; set; }
        public Respuesta Respuesta { get; set; }
    }
}
