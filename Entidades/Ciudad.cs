/*
 * City record: the id and name from Maestro, plus a code and the department it belongs to.
 */
namespace Entidades
{
    public class Ciudad : Maestro
    {
        public string Codigo { get; set; }
        public Departamento Departamento { get; set; } 
    }
}
