/*
 * Sex lookup value: the id and name from Maestro plus a string code.
 */
namespace Entidades
{
    public class Sexo : Maestro
    {
        public string Codigo { get; set; }
    }
}
