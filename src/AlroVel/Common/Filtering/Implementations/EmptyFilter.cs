using AlroVel.Common.Filtering.Interfaces;

namespace AlroVel.Common.Filtering.Implementations
{
    /// <summary>
    /// Applies no restriction: every element passes.
    /// </summary>
    public class EmptyFilter<T> : IFilter<T>
    {
        public bool Filter(T element) => true;
    }
}
