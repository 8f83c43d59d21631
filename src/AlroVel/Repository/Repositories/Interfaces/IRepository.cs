namespace AlroVel.Repository.Repositories.Interfaces
{
    /// <summary>
    /// Reads and writes one stored value of type T.
    /// </summary>
    public interface IRepository<T>
    {
        T Load();
        void Save(T value);
    }
}
