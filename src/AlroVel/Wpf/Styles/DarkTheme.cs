/*
 * Dark palette mapping base and secondary keys to dark greys and two blues; three-argument
 * FromArgb makes all of them opaque.
 */
using System.Drawing;

namespace AlroVel.Wpf.Styles
{
    public class DarkTheme : IThemeResources
    {
        public IReadOnlyDictionary<ThemeResourceKey, Color> Colors { get; } = new Dictionary<ThemeResourceKey, Color>
        {
            { ThemeResourceKey.BaseLow, Color.FromArgb(62, 62, 66) },
            { ThemeResourceKey.BaseMedium, Color.FromArgb(37, 37, 38) },
            { ThemeResourceKey.SecondaryLows, Color.FromArgb(45, 45, 48) },
            { ThemeResourceKey.SecondaryMediumLow, Color.FromArgb(0, 84, 153) },
            { ThemeResourceKey.SecondaryMedium, Color.FromArgb(0, 122, 204) }
        };
    }
}
