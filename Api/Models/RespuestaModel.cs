/*
 * A generic wrapper that places a response payload under a single Datos property.
 */
namespace Api.Models
{
    public class RespuestaModel<T>
    {
        public RespuestaModel(T datos)
        {
            Datos = datos;
        }

        public T Datos { get; set; }
    }
}
