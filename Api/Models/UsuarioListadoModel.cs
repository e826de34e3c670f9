/*
 * A flat row for the user listing: the user id and username, plus the person's document type name,
 * number and names, with no roles or status.
 */
namespace Api.Models
{
    public class UsuarioListadoModel
    {
        public long IdUsuario { get; set; }
        public string NombreUsuario { get; set; }
        public string TipoDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
    }
}
