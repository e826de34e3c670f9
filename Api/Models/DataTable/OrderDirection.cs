/*
 * Sort direction that the listing endpoints pass to OrderByDynamic.
 */
namespace Api.Models.DataTable;

public enum OrderDirection
{
    Asc,
    Desc
}
