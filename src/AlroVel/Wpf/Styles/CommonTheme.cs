/*
 * Maps the grid cell-state keys to fixed colours that apply whatever the active theme.
 */
using System.Drawing;

namespace AlroVel.Wpf.Styles
{
    /// <summary>
    /// Cell-state colours used whatever the theme (light enough to print).
    /// </summary>
    public class CommonTheme : IThemeResources
    {
        /// <summary>
        /// Three-argument FromArgb sets alpha to 255, so every colour is opaque. Selected cells are
        /// light blue, and their alternating rows are a step darker. Read-only cells are grey.
        /// </summary>
        public IReadOnlyDictionary<ThemeResourceKey, Color> Colors { get; } = new Dictionary<ThemeResourceKey, Color>
        {
            { ThemeResourceKey.GridViewReadOnlyCell, Color.FromArgb(217, 217, 217) },
            { ThemeResourceKey.GridViewEnabledCell, Color.FromArgb(255, 255, 255) },
            { ThemeResourceKey.GridViewEnabledCellAlternating, Color.FromArgb(242, 242, 242) },
            { ThemeResourceKey.GridViewSelectedCell, Color.FromArgb(221, 235, 247) },
            { ThemeResourceKey.GridViewSelectedCellAlternating, Color.FromArgb(189, 215, 238) }
        };
    }
}
