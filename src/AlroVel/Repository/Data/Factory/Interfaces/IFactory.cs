namespace AlroVel.Repository.Data.Factory.Interfaces
{
    /// <summary>
    /// Builds a TResult from an argument.
    /// </summary>
    public interface IFactory<TResult, TArg>
    {
        TResult Construct(TArg arg);
    }

    /// <summary>
    /// Builds a TResult from what the factory was given before.
    /// </summary>
    public interface IFactory<TResult>
    {
        TResult Construct();
    }
}
