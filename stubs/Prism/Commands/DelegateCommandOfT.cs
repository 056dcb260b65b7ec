// Stand-in for Prism 4 (not served by NuGet here): DelegateCommand<T>, an ICommand with a typed parameter.
using System;
using System.Windows.Input;

namespace Microsoft.Practices.Prism.Commands
{
    /// <summary>A command whose parameter is cast to <typeparamref name="T"/>.</summary>
    public class DelegateCommand<T> : ICommand
    {
        private readonly Action<T> executeMethod;
        private readonly Func<T, bool> canExecuteMethod;

        /// <summary>Creates a command that can always execute.</summary>
        public DelegateCommand(Action<T> executeMethod)
            : this(executeMethod, null)
        {
        }

        /// <summary>Creates a command with an execute and an optional can-execute delegate.</summary>
        public DelegateCommand(Action<T> executeMethod, Func<T, bool> canExecuteMethod)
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
            return this.canExecuteMethod == null || this.canExecuteMethod(Cast(parameter));
        }

        /// <summary>Calls the execute delegate with the cast parameter.</summary>
        public void Execute(object parameter)
        {
            this.executeMethod(Cast(parameter));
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

        private static T Cast(object parameter)
        {
            // null gives default(T): null for reference types, as the callers pass.
            return parameter == null ? default(T) : (T)parameter;
        }
    }
}
