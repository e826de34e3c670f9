using System.Collections.Generic;
using Entidades;

namespace Repositorio
{
    /// <summary>
    /// Interfaz que define las operaciones de acceso a datos de <see cref="Persona"/>.
    /// </summary>
    public interface IRepositorioPersona
    {
        /// <summary>
        /// Obtiene la lista de personas que corresponden a los criterios de búsqueda ingresados.
        /// </summary>
        /// <param name="filtro">Objeto con los criterios de búsqueda.</param>
        /// <param name="numeroPagina">Número de página a retornar.</param>
        /// <param name="tamañoPagina">Cantidad de registros a retornar.</param>
        /// <param name="numeroRegistros">Total de registros en la base de datos.</param>
        /// <returns>Lista de Personas.</returns>
        List<Persona> ObtenerPersonas(FiltroConsultaPersonas filtro, int numeroPagina, int tamañoPagina, out int numeroRegistros);

        /// <summary>
        /// Consulta la persona cuyo identificador es igual al identificador especificado.
        /// </summary>
        /// <param name="id">Identificador de la persona a buscar.</param>
        /// <returns>Persona consultada.</returns>
        Persona ObtenerPersona(long id);

        /// <summary>
        /// Ingresa una nueva persona en la base de datos.
        /// </summary>
        /// <param name="persona">Información de la persona.</param>
        void IngresarPersona(Persona persona);

        /// <summary>
        /// Realiza el proceso de actualización de una persona.
        /// </summary>
        /// <param name="persona">Información de la persona a actualizar.</param>
        void ActualizarPersona(Persona persona);

        /// <summary>
        /// Obtiene la persona con el número de documento especificado.
        /// </summary>
        /// <param name="numeroDocumento">Número de documento de la persona a consultar.</param>
        /// <returns>Registro de la persona.</returns>
        Entidades.Persona ObtenerPersona(string numeroDocumento);
    }
}
