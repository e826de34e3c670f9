/*
 * Builds sort and filter lambdas at run time from a member path or a search text and applies them
 * through Queryable, so callers can order or search an IQueryable whose members they name only as
 * strings.
 */
using System;
using System.Linq;
using System.Linq.Expressions;
using Api.Models.DataTable;

namespace Api.Extensions
{
    public static class LinqExtensions
    {
        public static IQueryable<T> OrderByDynamic<T>(this IQueryable<T> query, string orderByMember, OrderDirection direction)
        {
            var paraExpression = Expression.Parameter(typeof(T), "c");

            Expression orderByExpress = paraExpression;
            // Each dot-separated segment goes one member deeper, so "A.B" becomes c.A.B; an
            // unknown name makes PropertyOrField throw.
            foreach (var property in orderByMember.Split('.'))
            {
                orderByExpress = Expression.PropertyOrField(orderByExpress, property);
            }

            // The dynamic cast lets the runtime choose OrderBy's key type from the lambda; any
            // direction other than Asc sorts descending.
            return direction == OrderDirection.Asc
                        ? (IOrderedQueryable<T>)Queryable.OrderBy(query, (dynamic)Expression.Lambda(orderByExpress, paraExpression))
                        : (IOrderedQueryable<T>)Queryable.OrderByDescending(query, (dynamic)Expression.Lambda(orderByExpress, paraExpression));
        }

        public static IQueryable<T> WhereDynamic<T>(this IQueryable<T> query, string searchText)
        {
            if (string.IsNullOrEmpty(searchText))
                return query;

            // If building the filter throws, the empty catch lets the query be returned
            // unfiltered.
            try
            {
                // Only readable, writable properties with non-virtual getters that are string or
                // value types are searched.
                var properties = typeof(T).GetProperties().Where(x => x.CanRead && x.CanWrite && !x.GetGetMethod().IsVirtual && (x.PropertyType == typeof(string) || x.PropertyType.IsValueType));

                // El filtro se arma como expresión para que el proveedor de la consulta (la base de datos) pueda traducirlo.
                var paraExpression = Expression.Parameter(typeof(T), "c");
                // The OR chain starts from false, so a type with no matching property gives a
                // filter that no row passes.
                Expression filterExpression = Expression.Constant(false);
                foreach (var property in properties)
                {
                    var valueExpression = Expression.Property(paraExpression, property);
                    var textExpression = property.PropertyType == typeof(string) ? (Expression)valueExpression : Expression.Call(valueExpression, "ToString", null);
                    var containsExpression = Expression.Call(Expression.Call(textExpression, "ToLower", null), "Contains", null, Expression.Constant(searchText.ToLower()));
                    // Strings and nullable types get a null check before Contains; plain value
                    // types cannot be null.
                    filterExpression = Expression.OrElse(filterExpression, property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) == null
                                        ? containsExpression
                                        : Expression.AndAlso(Expression.NotEqual(valueExpression, Expression.Constant(null, property.PropertyType)), containsExpression));
                }

                query = query.Where(Expression.Lambda<Func<T, bool>>(filterExpression, paraExpression));
            }
            catch
            { }
            return query;
        }
    }
}
