using System.IO;

namespace AlroVel.Utilities
{
    public static class InputOutputUtilities
    {
        /// <summary>
        /// False for a null or empty path.
        /// </summary>
        public static bool FileExists(string path)
        {
            return !string.IsNullOrEmpty(path) && File.Exists(path);
        }
    }
}
