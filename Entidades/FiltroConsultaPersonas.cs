/*
 * Search criteria for people: a document string and each of the four name parts, all as text.
 */
namespace Entidades
{
    public class FiltroConsultaPersonas
    {
        public string Documento { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
    }
}
