/*
 * A listing request: the draw counter, Start and Length for paging, the columns and the sort
 * orders.
 */
namespace Api.Models.DataTable;

public class Parameter
{
    public int Draw { get; set; }
    public int Start { get; set; }
    public int Length { get; set; }
    public List<Column> Columns { get; set; }
    public List<Order> Order { get; set; }
}
