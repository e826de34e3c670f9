/*
 * A flat row for the questionnaire listing. It holds the record's id, date and state name, plus
 * the person's document and name fields, with every catalog value given as display text.
 */
namespace Api.Models
{
    public class EscalaListadoModel
    {
        public long Id { get; set; }
        public DateTime Fecha { get; set; }
        public string Estado { get; set; }
        public string TipoDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
        public string Sexo { get; set; }
    }
}
