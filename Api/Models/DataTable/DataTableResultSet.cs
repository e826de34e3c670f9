/*
 * A listing response: the echoed draw counter, the total and filtered counts, and the page rows.
 */
namespace Api.Models.DataTable;

public class DataTableResultSet<T>
{
    public int Draw { get; set; }
    public int RecordsTotal { get; set; }
    public int RecordsFiltered { get; set; }
    public List<T> Data { get; set; }
}
