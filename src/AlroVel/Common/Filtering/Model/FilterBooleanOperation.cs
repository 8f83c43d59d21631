/*
 * How CompositionFilter combines its filters: And needs every filter, Or needs any.
 */
namespace AlroVel.Common.Filtering.Model
{
    public enum FilterBooleanOperation
    {
        And,
        Or
    }
}
