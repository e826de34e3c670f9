/*
 * Base id-and-name record that Ciudad, Departamento, Sexo and Respuesta extend, and that other
 * entities use directly as lookups.
 */
namespace Entidades
{
    public class Maestro
    {
        public int Id { get; set; }
        public string Nombre { get; set; } 
    }
}
