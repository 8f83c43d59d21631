/*
 * Extends the parameterless provider with a readable and writable Message string.
 */
namespace AlroVel.Common.ValueProviders.Interfaces
{
    public interface IProviderWithMessage<T> : IProvider<T>
    {
        string Message { get; set; }
    }
}
