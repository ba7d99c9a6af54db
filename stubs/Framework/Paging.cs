// Stand-in for the ERP framework's paging extensions (DALTATO.ExtensionMethods.Paging).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Dynamic.Core;
using System.Text.Json.Serialization;

namespace DALTATO.ExtensionMethods.Paging
{
    [JsonConverter(typeof(JsonStringEnumConverter))]
    public enum SortDirection
    {
        ASC,
        DESC
    }

    public class SortObject
    {
        public string ColumnName { get; set; }
        public SortDirection SortDirection { get; set; }
    }

    public class PagingRequest
    {
        public int PageNumber { get; set; } = 1;
        public int PageSize { get; set; }
        public SortObject[] Sort { get; set; }
    }

    public class PagingResult<T>
    {
        public IList<T> Items { get; set; } = new List<T>();
        public int TotalCount { get; set; }
    }

    public static class PagingExtensions
    {
        public static PagingResult<T> ToPagingResult<T>(this IQueryable<T> query, PagingRequest request)
        {
            var ordering = string.Join(", ", (request?.Sort ?? Array.Empty<SortObject>())
                .Where(s => !string.IsNullOrWhiteSpace(s?.ColumnName))
                .Select(s => s.ColumnName + (s.SortDirection == SortDirection.DESC ? " descending" : " ascending")));
            if (ordering.Length > 0)
                query = query.OrderBy(ordering);
            var totalCount = query.Count();
            if (request != null && request.PageSize > 0)
                query = query.Skip((Math.Max(request.PageNumber, 1) - 1) * request.PageSize).Take(request.PageSize);
            return new PagingResult<T> { Items = query.ToList(), TotalCount = totalCount };
        }
    }
}
