namespace AlroVel.Wpf.Extensions.Base
{
    /// <summary>
    /// A view model that its window asks before closing and that can ask its window to close.
    /// </summary>
    public abstract class ViewModelBase : BindableBase
    {
        /// <summary>
        /// Raised by CloseView; the window subscribed to it closes with the given dialog result.
        /// </summary>
        public event Action<bool>? Close;

        /// <summary>
        /// Called once by the view when it has been loaded.
        /// </summary>
        public virtual void ViewLoaded()
        {
        }

        /// <summary>
        /// Asked by the view before it closes; false keeps it open.
        /// </summary>
        public virtual bool CanClose(object? parameter)
        {
            return true;
        }

        public void CloseView(bool result)
        {
            Close?.Invoke(result);
        }
    }
}
