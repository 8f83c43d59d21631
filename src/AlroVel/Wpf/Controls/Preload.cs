namespace AlroVel.Wpf.Controls
{
    /// <summary>
    /// Constructed by the Preloader so that the code of AlroVel.Wpf.Controls is loaded before the first window
    /// opens. In this add-in it is built into the add-in's own assembly, so it holds no state.
    /// </summary>
    public class Preload
    {
    }
}
