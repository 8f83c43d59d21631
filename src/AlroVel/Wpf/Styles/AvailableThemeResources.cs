/*
 * Builds a registry of theme resources: one shared common set, and a lookup from theme type to its
 * set, filled with light and dark when constructed.
 */
using System.Collections.Generic;

namespace AlroVel.Wpf.Styles
{
    internal class AvailableThemeResources
    {
        public IThemeResources? CommonResources { get; set; }
        public Dictionary<ThemeType, IThemeResources> ThemesResources { get; set; } = new Dictionary<ThemeType, IThemeResources>();

        public AvailableThemeResources()
        {
            CommonResources = new CommonTheme();
            // Add throws on a duplicate key, so adding Light or Dark to this dictionary again
            // would fail.
            ThemesResources.Add(ThemeType.Light, new LightTheme());
            ThemesResources.Add(ThemeType.Dark, new DarkTheme());
        }
    }
}
