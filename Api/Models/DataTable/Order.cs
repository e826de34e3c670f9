/*
 * A sort instruction: the index of the column to order by, and the direction.
 */
namespace Api.Models.DataTable;

public class Order
{
    public int Column { get; set; }
    public string Dir { get; set; }
}
