/*
 * A bindable menu node for WPF data binding. Header, Command and IsEnabled raise change
 * notifications through Prism's NotificationObject, and SubItems holds the child nodes, so menus
 * of any depth can be built from it.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Microsoft.Practices.Prism.ViewModel;
using System.Collections.ObjectModel;

namespace BackItUp.Infrastructure.Models
{
    public class MenuItem : NotificationObject
    {
        private ObservableCollection<MenuItem> subItems = new ObservableCollection<MenuItem>();

        public ObservableCollection<MenuItem> SubItems
        {
            get
            {
                return subItems;
            }
            set
            {
                subItems = value;
                RaisePropertyChanged("SubItems");
            }
        }

        private string _header;

        public string Header
        {
            get { return _header; }
            set { _header = value; RaisePropertyChanged("Header"); }
        }

        private ICommand command;

        public ICommand Command
        {
            get { return command; }
            set { command = value; RaisePropertyChanged("Command"); }
        }

        /// <summary>
        /// Unlike the other properties, this one raises no change notification, so bound targets
        /// see a new value only if they read it again.
        /// </summary>
        public object CommandParameter { get; set; }

        private bool isEnabled = true;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set { isEnabled = value; RaisePropertyChanged("IsEnabled"); }
        }
        
        /// <summary>
        /// Copies the given list into a new collection, so later changes to the caller's list do
        /// not reach the menu. A null list sets SubItems to null rather than to an empty
        /// collection.
        /// </summary>
        public void SetSubMenu(IList<MenuItem> subItems)
        {
            if (subItems == null)
            {
                SubItems = null;
            }
            else
            {
                SubItems = new ObservableCollection<MenuItem>(subItems);
            }

            RaisePropertyChanged("SubItems");
        }

    }
}
