using System.Collections.Generic;

namespace AlroVel.Common.Filtering.Interfaces
{
    /// <summary>
    /// A filter that combines its Filters with its boolean operation.
    /// </summary>
    public interface ICompositionFilter<T> : IFilter<T>
    {
        List<IFilter<T>> Filters { get; }
    }
}
