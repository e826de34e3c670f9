/*
 * Lookup entity for the sexo table, referenced by each Persona through idsexo.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("sexo")]
    public class Sexo
    {
        [Key]
        public int idsexo { get; set; }
        public string nombre { get; set; }

        public List<Persona> Personas { get; set; }
    }
}
