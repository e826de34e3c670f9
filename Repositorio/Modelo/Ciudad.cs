/*
 * Entity for the ciudad table, tying each city to one Departamento and listing the Persona rows
 * that point at it.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("ciudad")]
    public class Ciudad
    {
        [Key]
        public int idciudad { get; set; }
        public string nombre { get; set; }
        public int iddepartamento { get; set; }

        public Departamento Departamento { get; set; }
        public List<Persona> PersonasCiudad { get; set; }
    }
}
