/*
 * An id and display text pair, shaped like a select option.
 */
namespace Api.Models
{
    public class DataSelectMaster
    {
        public int Id { get; set; }
        public string Text { get; set; }
    }
}
