using System.Collections.Generic;
using System.Linq;
using AlroVel.Common.Filtering.Interfaces;
using AlroVel.Common.Filtering.Model;

namespace AlroVel.Common.Filtering.Implementations
{
    /// <summary>
    /// And: an element passes when every filter lets it pass; Or: when any filter does.
    /// </summary>
    public class CompositionFilter<T> : ICompositionFilter<T>
    {
        public CompositionFilter(FilterBooleanOperation booleanOperation)
        {
            BooleanOperation = booleanOperation;
        }

        public FilterBooleanOperation BooleanOperation { get; }

        public List<IFilter<T>> Filters { get; } = new List<IFilter<T>>();

        public bool Filter(T element)
            => BooleanOperation == FilterBooleanOperation.And
                ? Filters.All(f => f.Filter(element))
                : Filters.Any(f => f.Filter(element));
    }
}
