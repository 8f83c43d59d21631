/*
 * Builds a CompositionFilter for the given operation. Its Filters start empty, so under And it
 * passes every element and under Or it passes none until filters are added.
 */
using AlroVel.Common.Filtering.Interfaces;
using AlroVel.Common.Filtering.Model;
using AlroVel.Repository.Data.Factory.Interfaces;

namespace AlroVel.Common.Filtering.Implementations
{
    public class CompositionElementFilterFactory<T> : IFactory<ICompositionFilter<T>, FilterBooleanOperation>
    {
        public ICompositionFilter<T> Construct(FilterBooleanOperation booleanOperation)
            => new CompositionFilter<T>(booleanOperation);
    }
}
