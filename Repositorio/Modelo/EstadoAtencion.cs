/*
 * Lookup entity for the estadoatencion table, naming each state a CuestionarioPanas can be in
 * through its idestado.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("estadoatencion")]
    public class EstadoAtencion
    {
        [Key]
        public int idestado { get; set; }
        public string nombre { get; set; }

        public List<CuestionarioPanas> CuestionariosPanas { get; set; }
    }
}
