namespace AlroVel.TreeListViewControl.TreeListViewCustom
{
    /// <summary>
    /// The tree list view's text behavior; the preloader creates one so its assembly is loaded.
    /// </summary>
    public class TextChangedBehavior
    {
    }
}
