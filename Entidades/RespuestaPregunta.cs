/*
 * Pairs a question, held as a plain Maestro, with a Respuesta and its score.
 */
namespace Entidades
{
    public class RespuestaPregunta
    {
        public Maestro Pregunta { get; set; }
        public Respuesta Respuesta { get; set; }
    }
}
