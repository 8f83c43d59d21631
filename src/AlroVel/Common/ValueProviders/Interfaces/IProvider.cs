/*
 * Declares a contract that produces a T value from no input.
 */
namespace AlroVel.Common.ValueProviders.Interfaces
{
    public interface IProvider<T>
    {
        T Provide();
    }
}
