namespace AlroVel.Common.Filtering.Interfaces
{
    /// <summary>
    /// An available filter: reads the value of its parameter from an element. Persisted rules
    /// refer to it by Name.
    /// </summary>
    public interface IFilterBy<TElement, TParameter, TValue>
    {
        string Name { get; }
        TValue GetValue(TElement element);
    }
}
