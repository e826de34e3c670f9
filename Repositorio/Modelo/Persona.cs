/*
 * Entity for the persona table holding a person's identity, birth, contact and audit data, with
 * lookups for document type, sex and city, plus the users and questionnaires tied to the person.
 */
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Modelo
{
    [Table("persona")]
    public class Persona
    {
        [Key]
        public long idpersona { get; set; }
        public int idtipodocumento { get; set; }
        /// <summary>
        /// Kept as text, so leading zeros or letters in a document number are preserved.
        /// </summary>
        public string numerodocumento { get; set; }
        public string primernombre { get; set; }
        public string segundonombre { get; set; }
        public string primerapellido { get; set; }
        public string segundoapellido { get; set; }
        public DateTime fechanacimiento { get; set; }
        public int idsexo { get; set; }
        /// <summary>
        /// Nullable, so a person may have no city, and the Ciudad navigation then has nothing to
        /// point at.
        /// </summary>
        public int? idciudad { get; set; }
        public string direccion { get; set; }
        public string celular { get; set; }
        public string correoelectronico { get; set; }
        public DateTime fechacreacion { get; set; }
        public long idusuariocreacion { get; set; }
        public DateTime fechaactualizacion { get; set; }
        public long idusuarioactualizacion { get; set; }

        public TipoDocumento TipoDocumento { get; set; }
        public Sexo Sexo { get; set; }
        public Ciudad Ciudad { get; set; }
        public List<Usuario> Usuarios { get; set; }
        public List<CuestionarioPanas> CuestionariosPanas { get; set; }
    }
}
