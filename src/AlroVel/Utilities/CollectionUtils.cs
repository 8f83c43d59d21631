/*
 * Returns true for a null list or an empty one; new List<int>() gives true.
 */
namespace AlroVel.Utilities
{
    public static class CollectionUtils
    {
        public static bool IsNullOrEmptyIList<T>(IList<T> list)
        {
            return list == null || list.Count == 0;
        }
    }
}
