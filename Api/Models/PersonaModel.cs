/*
 * A person as returned to clients. Document type, sex, department and city each appear both as an
 * id and as a display name, alongside a ready-made full name. Department and city ids are
 * nullable, so a person may have no location.
 */
namespace Api.Models
{
    public class PersonaModel
    {
        public long IdPersona { get; set; }
        public int IdTipoDocumento { get; set; }
        public string TipoDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
        /// <summary>
        /// The tests expect the first name and first surname joined by a space when the second ones
        /// are empty, for example Lina Prueba.
        /// </summary>
        public string NombreCompleto { get; set; }
        public DateTime FechaNacimiento { get; set; }
        public int IdSexo { get; set; }
        public string Sexo { get; set; }
        public int? IdDepartamento { get; set; }
        public string Departamento { get; set; }
        public int? IdCiudad { get; set; }
        public string Ciudad { get; set; }
        public string Direccion { get; set; }
        public string Celular { get; set; }
        public string CorreoElectronico { get; set; }
    }
}
