/*
 * Department record: the id and name from Maestro, a code, and its country held as a plain
 * Maestro.
 */
namespace Entidades
{
    public class Departamento : Maestro
    {
        public string Codigo { get; set; }
        public Maestro Pais { get; set; }  
    }
}
