// Stand-in for Prism 4 (not served by NuGet here): DelegateCommand, an ICommand over delegates.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>A command without parameter that calls delegates.</summary>
    public class DelegateCommand : ICommand
    {
        private readonly Action executeMethod;
        private readonly Func<bool> canExecuteMethod;

        /// <summary>Creates a command that can always execute.</summary>
        public DelegateCommand(Action executeMethod)
            : this(executeMethod, null)
        {
        }

        /// <summary>Creates a command with an execute and an optional can-execute delegate.</summary>
        public DelegateCommand(Action executeMethod, Func<bool> canExecuteMethod)
        {
            if (executeMethod == null)
            {
                throw new ArgumentNullException("executeMethod");
            }

            this.executeMethod = executeMethod;
            this.canExecuteMethod = canExecuteMethod;
        }

        /// <summary>Raised when <see cref="CanExecute"/> may give another answer.</summary>
        public event EventHandler CanExecuteChanged;

        /// <summary>True when there is no can-execute delegate, else its answer.</summary>
        public bool CanExecute(object parameter)
        {
            return this.canExecuteMethod == null || this.canExecuteMethod();
        }

        /// <summary>Calls the execute delegate.</summary>
        public void Execute(object parameter)
        {
            this.executeMethod();
        }

        /// <summary>Raises <see cref="CanExecuteChanged"/> on the calling thread.</summary>
        public void RaiseCanExecuteChanged()
        {
            EventHandler handler = this.CanExecuteChanged;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
        }
    }
}
