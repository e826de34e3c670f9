/*
 * Person record holding document, name, sex, birth date, location and contact data, and the
 * Usuario linked to it. The full name is not stored. It is rebuilt from the four name parts on
 * every read, so it always matches them.
 */
using System;

namespace Entidades
{
    public class Persona
    {
        public long IdPersona { get; set; }
        public string NumeroDocumento { get; set; }
        public Maestro TipoDocumento { get; set; }
        public string PrimerNombre { get; set; }
        public string SegundoNombre { get; set; }
        public string PrimerApellido { get; set; }
        public string SegundoApellido { get; set; }
        
        /// <summary>
        /// Joins the name parts with single spaces and leaves out an empty second name or second
        /// surname. For example, Ana, empty, Ruiz, Gil gives "Ana Ruiz Gil".
        /// </summary>
        public string NombreCompleto
        {
            get
            {
                string nombreCompleto = string.Empty;
                if (!string.IsNullOrEmpty(SegundoNombre) && !string.IsNullOrEmpty(SegundoApellido))
                {
                    nombreCompleto = string.Format("{0} {1} {2} {3}", PrimerNombre, SegundoNombre, PrimerApellido, SegundoApellido);
                }
                else if (!string.IsNullOrEmpty(SegundoNombre))
                {
                    nombreCompleto = string.Format("{0} {1} {2}", PrimerNombre, SegundoNombre, PrimerApellido);
                }
                else if (!string.IsNullOrEmpty(SegundoApellido))
                {
                    nombreCompleto = string.Format("{0} {1} {2}", PrimerNombre, PrimerApellido, SegundoApellido);
                }
                else
                {
                    // PrimerNombre and PrimerApellido are inserted without checks, and
                    // string.Format renders a null one as empty, so the spaces around it remain.
                    nombreCompleto = string.Format("{0} {1}", PrimerNombre, PrimerApellido);
                }

                return nombreCompleto;
            }
            // Assigned values are discarded, so reads always return the name built from the parts.
            set
            {

            }
        }
        public Sexo Sexo { get; set; }
        public DateTime FechaNacimiento { get; set; }
        public Ciudad Ciudad { get; set; }
        public string Direccion { get; set; }
        public string Celular { get; set; }
        public string CorreoElectronico { get; set; }
        public DateTime Fecha { get; set; }
        public Usuario Usuario { get; set; }
    }
}
