namespace Api.Models
{
    /// <summary>
    /// Shared by insert and update; on update, Id must equal the route id.
    /// </summary>
    public class EscalaPersonaUpdateModel
    {
        public long Id { get; set; }
        public long IdPersona { get; set; }
        public int IdEstado { get; set; }
        /// <summary>
        /// Respuestas del cuestionario: identificador de la pregunta y de la respuesta elegida.
        /// </summary>
        public Dictionary<int, int> Respuestas { get; set; }
    }
}
