using System.Windows.Input;

namespace AlroVel.Wpf.Extensions.Base
{
    /// <summary>
    /// A command that runs a delegate. ICommand lives in System.dll, so no WPF assembly is loaded.
    /// </summary>
    public class RelayCommand : ICommand
    {
        private readonly Action<object?> _execute;

        public RelayCommand(Action<object?> execute)
        {
            _execute = execute;
        }

        public event EventHandler? CanExecuteChanged;

        public bool CanExecute(object? parameter) => true;

        public void Execute(object? parameter) => _execute(parameter);
    }
}
