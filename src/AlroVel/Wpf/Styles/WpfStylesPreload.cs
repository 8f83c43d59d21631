namespace AlroVel.Wpf.Styles
{
    /// <summary>
    /// Constructed by the Preloader so that the code of AlroVel.Wpf.Styles is loaded before the first window
    /// opens. In this add-in it is built into the add-in's own assembly, so it holds no state.
    /// </summary>
    public class WpfStylesPreload
    {
    }
}
