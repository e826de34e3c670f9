/*
 * The filter text given for one column in a listing request.
 */
namespace Api.Models.DataTable;

public class Search
{
    public string Value { get; set; }
}
