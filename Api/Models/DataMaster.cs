/*
 * A plain pair of a numeric id and a display name.
 */
namespace Api.Models
{
    public class DataMaster
    {
        public int Id { get; set; }
        public string Nombre { get; set; }
    }
}
