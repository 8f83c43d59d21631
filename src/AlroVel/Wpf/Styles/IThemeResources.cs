using System.Drawing;

namespace AlroVel.Wpf.Styles
{
    /// <summary>
    /// The colours a theme defines, by key.
    /// </summary>
    public interface IThemeResources
    {
        IReadOnlyDictionary<ThemeResourceKey, Color> Colors { get; }
    }
}
