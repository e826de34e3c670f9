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
                var properties = typeof(T).GetProperties().Where(x => x.CanRead && x.CanWrite && !x.GetGetMethod().IsVirtual);

                sourceList = sourceList.Where(c => properties.Any(p => p.GetValue(c) != null && p.GetValue(c).ToString().Contains(query, StringComparison.InvariantCultureIgnoreCase)));
            }
            catch
            { }
            return sourceList;
        }
    }
}
