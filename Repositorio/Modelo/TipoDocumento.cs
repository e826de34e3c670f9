/*
 * Lookup entity for the tipodocumento table, naming the document type each Persona declares with
 * idtipodocumento.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("tipodocumento")]
    public class TipoDocumento
    {
        [Key]
        public int idtipodocumento { get; set; }
        public string nombre { get; set; }

        public List<Persona> Personas { get; set; }
    }
}
