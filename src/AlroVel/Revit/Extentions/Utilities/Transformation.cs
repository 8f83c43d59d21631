namespace AlroVel.Revit.Extentions.Utilities
{
    /// <summary>
    /// Maps values through TransformationItems; a value the map does not hold is returned unchanged.
    /// </summary>
    public class Transformation<T>
    {
        public Dictionary<T, T> TransformationItems { get; set; } = new Dictionary<T, T>();

        public T Transform(T value)
        {
            return value != null && TransformationItems != null && TransformationItems.TryGetValue(value, out var mapped)
                ? mapped
                : value;
        }
    }
}
