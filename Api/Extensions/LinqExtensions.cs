using System;
using System.Linq;
using System.Linq.Expressions;

namespace Api.Extensions
{
    public static class LinqExtensions
    {
        public static IQueryable<T> OrderByDynamic<T>(this IQueryable<T> query, string orderByMember, Api.Models.DataTable.OrderDirection ascendingDirection)
        {
            var paraExpression = Expression.Parameter(typeof(T), "c");
            var selectorExpression = (Expression)paraExpression;

            var orderByExpress = selectorExpression;
            foreach (var property in orderByMember.Split('.'))
            {
                orderByExpress = Expression.PropertyOrField(orderByExpress, property);
            }

            var result = ascendingDirection == 0
                        ? (IOrderedQueryable<T>)Queryable.OrderBy(query.AsQueryable(), (dynamic)Expression.Lambda(orderByExpress, paraExpression))
                        : (IOrderedQueryable<T>)Queryable.OrderByDescending(query.AsQueryable(), (dynamic)Expression.Lambda(orderByExpress, paraExpression));
            return result;
        }

        public static IQueryable<T> WhereDynamic<T>(this IQueryable<T> sourceList, string query)
        {
            if (string.IsNullOrEmpty(query))
                return sourceList;

            try
            {
                var properties = typeof(T).GetProperties().Where(x => x.CanRead && x.CanWrite && !x.GetGetMethod().IsVirtual && (x.PropertyType == typeof(string) || x.PropertyType.IsValueType));

                // El filtro se arma como expresión para que el proveedor de la consulta (la base de datos) pueda traducirlo.
                var paraExpression = Expression.Parameter(typeof(T), "c");
                Expression filterExpression = Expression.Constant(false);
                foreach (var property in properties)
                {
                    var valueExpression = Expression.Property(paraExpression, property);
                    var textExpression = property.PropertyType == typeof(string) ? (Expression)valueExpression : Expression.Call(valueExpression, "ToString", null);
                    var containsExpression = Expression.Call(Expression.Call(textExpression, "ToLower", null), "Contains", null, Expression.Constant(query.ToLower()));
                    filterExpression = Expression.OrElse(filterExpression, property.PropertyType.IsValueType && Nullable.GetUnderlyingType(property.PropertyType) == null
                                        ? containsExpression
                                        : Expression.AndAlso(Expression.NotEqual(valueExpression, Expression.Constant(null, property.PropertyType)), containsExpression));
                }

                sourceList = sourceList.Where(Expression.Lambda<Func<T, bool>>(filterExpression, paraExpression));
            }
            catch
            { }
            return sourceList;
        }
    }
}
