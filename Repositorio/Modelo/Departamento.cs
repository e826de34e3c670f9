/*
 * Entity for the departamento table; the parent of the Ciudad rows listed in Ciudades, keyed by
 * iddepartamento.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("departamento")]
    public class Departamento
    {
        [Key]
        public int iddepartamento { get; set; }
        public string nombre { get; set; }

        public List<Ciudad> Ciudades { get; set; }
    }
}
