using System.Windows;
using BackItUp.Infrastructure.Navigation;
using Microsoft.Practices.Prism.ViewModel;

namespace BackItUp.Common
{
    /// <summary>
    /// Base of the screens' view models: the view's Loaded and Unloaded, the navigation
    /// parameters the screen was opened with, and an always-true command check.
    /// </summary>
    public abstract class ViewModelBase : NotificationObject
    {
        public NavigationParameters ComplexParamObject { get; set; }

        public virtual void Loaded(object sender, RoutedEventArgs e)
        {
        }

        public virtual void Unloaded(object sender, RoutedEventArgs e)
        {
        }

        protected bool CanExcute(object parameter)
        {
            return true;
        }
    }
}
