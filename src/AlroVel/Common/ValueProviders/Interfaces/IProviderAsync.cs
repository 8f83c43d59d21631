/*
 * The asynchronous counterpart of IProvider, handing back the value as a Task.
 */
using System.Threading.Tasks;

namespace AlroVel.Common.ValueProviders.Interfaces
{
    public interface IProviderAsync<T>
    {
        Task<T> Provide();
    }
}
