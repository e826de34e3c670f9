/*
 * Groups one dated scale record for a person with a user, a state held as a Maestro, and a list of
 * question-and-answer pairs whose answers carry a Puntaje.
 */
using System;
using System.Collections.Generic;

namespace Entidades
{
    public class EscalaPersona
    {
        public long Id { get; set; }
        public DateTime Fecha { get; set; }
        public Persona Persona { get; set; }
        public Usuario Usuario { get; set; }
        public Maestro Estado { get; set; }
        public List<RespuestaPregunta> RespuestasPregunta { get; set; }
    }
}
