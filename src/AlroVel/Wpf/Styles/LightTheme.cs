/*
 * The light theme's own grid colours: only the Base and Secondary keys, as opaque RGB values.
 */
using System.Drawing;

namespace AlroVel.Wpf.Styles
{
    public class LightTheme : IThemeResources
    {
        /// <summary>
        /// GridView cell keys are absent; ColorUtils.GetColor looks a missing theme key up in the
        /// common resources.
        /// </summary>
        public IReadOnlyDictionary<ThemeResourceKey, Color> Colors { get; } = new Dictionary<ThemeResourceKey, Color>
        {
            { ThemeResourceKey.BaseLow, Color.FromArgb(230, 230, 230) },
            { ThemeResourceKey.BaseMedium, Color.FromArgb(246, 246, 246) },
            { ThemeResourceKey.SecondaryLows, Color.FromArgb(255, 255, 255) },
            { ThemeResourceKey.SecondaryMediumLow, Color.FromArgb(204, 228, 247) },
            { ThemeResourceKey.SecondaryMedium, Color.FromArgb(153, 201, 239) }
        };
    }
}
