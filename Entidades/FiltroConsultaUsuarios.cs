/*
 * User query filter: the FiltroConsultaPersonas fields plus a user name.
 */
namespace Entidades
{
    public class FiltroConsultaUsuarios: FiltroConsultaPersonas
    {
        public string NombreUsuario { get; set; }
    }
}
