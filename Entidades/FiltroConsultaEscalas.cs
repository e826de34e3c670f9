/*
 * Scale query filter that adds no members and reuses every FiltroConsulta field and its date
 * range.
 */
namespace Entidades
{
    public class FiltroConsultaEscalas: FiltroConsulta
    {
    }
}
