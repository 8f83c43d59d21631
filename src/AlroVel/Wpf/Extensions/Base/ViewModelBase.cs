namespace AlroVel.Wpf.Extensions.Base
{
    /// <summary>
    /// A view model that its window asks before closing and that can ask its window to close.
    /// </summary>
    public abstract class ViewModelBase : BindableBase
    {
        public event Action<bool>? Close;

        public virtual void ViewLoaded()
        {
        }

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
