using System.Drawing;

namespace AlroVel.Wpf.Styles.Utilities
{
    public static class ColorUtils
    {
        private static readonly AvailableThemeResources ThemeResources = new AvailableThemeResources();

        public static ThemeType CurrentTheme { get; set; } = ThemeType.Light;

        /// <summary>
        /// The key's colour in the current theme, else in the common resources; empty when neither
        /// defines it.
        /// </summary>
        public static Color GetColor(ThemeResourceKey key)
        {
            if (ThemeResources.ThemesResources.TryGetValue(CurrentTheme, out var theme) && theme.Colors.TryGetValue(key, out var color))
                return color;
            return ThemeResources.CommonResources != null && ThemeResources.CommonResources.Colors.TryGetValue(key, out color)
                ? color
                : Color.Empty;
        }
    }
}
