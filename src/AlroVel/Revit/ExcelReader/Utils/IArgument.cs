/*
 * Exposes a read-only Value of type T; no setter is declared.
 */
namespace AlroVel.Revit.ExcelReader.Utils
{
    public interface IArgument<T>
    {
        T Value { get; }
    }
}
