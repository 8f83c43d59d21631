namespace AlroVel.Common.Filtering.Interfaces
{
    public interface IFilter<T>
    {
        /// <summary>
        /// True when the element passes the filter.
        /// </summary>
        bool Filter(T element);
    }
}
