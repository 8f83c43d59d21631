/*
 * The themes ColorUtils.CurrentTheme selects between; it defaults to Light.
 */
namespace AlroVel.Wpf.Styles
{
    public enum ThemeType
    {
        Light,
        Dark
    }
}
