/*
 * Combines getting and setting a TValue on a T, with a replaceable TSource provider.
 */
namespace AlroVel.Common.ValueProviders.Interfaces
{
    public interface IValueGeterAndSetter<T, TSource, TValue> :
        IValueProvider<T, TValue>, IValueSetter<T, TValue>
    {
        IValueProvider<T, TSource> ParameterProvider { get; set; }
    }
}
