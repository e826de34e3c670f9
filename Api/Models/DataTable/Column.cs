/*
 * One DataTables column in a listing request: its data name and its search filter.
 */
namespace Api.Models.DataTable;

public class Column
{
    public string Data { get; set; }
    public Search Search { get; set; }
}
