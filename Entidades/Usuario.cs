/*
 * Account tied to a Persona, with a user name, Clave, active flag, roles and timestamps.
 * FechaUltimoIngreso is nullable, so an account with no recorded login holds null.
 */
using System;
using System.Collections.Generic;

namespace Entidades
{
    public class Usuario
    {
        public long IdUsuario { get; set; }
        public Persona Persona { get; set; }
        public string Clave { get; set; }
        public string NombreUsuario { get; set; }
        public bool Activo { get; set; }
        public DateTime? FechaUltimoIngreso { get; set; }
        public DateTime Fecha { get; set; }
        public Usuario UsuarioActualizacion { get; set; }

        public List<UsuarioRol> UsuariosRol { get; set; }
    }
}
