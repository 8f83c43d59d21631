using System.Reflection;
using System.Runtime.CompilerServices;
using Ac.Mui;

namespace AlroVel.Revit.Extentions.Utilities
{
    public static class TranslationUtilities
    {
        /// <summary>
        /// The add-in's localized text for the code, else the default. Not inlined, so
        /// GetExecutingAssembly is this assembly.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static string GetText(string code, string defaultValue)
        {
            return Localization.GetString(Assembly.GetExecutingAssembly(), code, defaultValue, null, false, false);
        }
    }
}
