/*
 * Person data nested in a user create or update request. Unlike the standalone person update
 * model, it has no person id and no phone, and it adds a department id next to the city.
 */
namespace Api.Models
{
    public class PersonaUsuarioModel
    {
        public int IdTipoDocumento { get; set; }
        public string NumeroDocumento { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
        public DateTime FechaNacimiento { get; set; }
        public int IdSexo { get; set; }
        public int? IdDepartamento { get; set; }
        public int? IdCiudad { get; set; }
        public string Direccion { get; set; }
        public string CorreoElectronico { get; set; }
    }
}
