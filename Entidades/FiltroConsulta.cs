/*
 * Extends FiltroConsultaPersonas with nullable start and end dates, so either bound can be left
 * unset.
 */
using System;

namespace Entidades
{
    public class FiltroConsulta: FiltroConsultaPersonas
    {
        public DateTime? FechaInicial { get; set; }
        public DateTime? FechaFinal { get; set; }
    }
}
