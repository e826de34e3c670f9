/*
 * Answer option: the id and name from Maestro plus a decimal score in Puntaje.
 */
namespace Entidades
{
    public class Respuesta: Maestro
    {
        public decimal Puntaje { get; set; }
    }
}
