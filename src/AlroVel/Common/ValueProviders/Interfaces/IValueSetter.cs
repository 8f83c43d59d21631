/*
 * Declares writing a value into an item, reporting the result as a bool.
 */
namespace AlroVel.Common.ValueProviders.Interfaces
{
    public interface IValueSetter<T, TValue>
    {
        bool SetValue(T item, TValue value);
    }
}
