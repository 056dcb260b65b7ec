/*
 * Holds one entry of a job row's action menu: its kind, display text, bound command, enabled flag
 * and visibility. Every setter stores the value and then raises PropertyChanged with the
 * property's name, so a bound menu item redraws when a job row swaps its command or text or
 * toggles the entry.
 */
using System;
using Microsoft.Practices.Prism.ViewModel;
using System.Windows.Input;
using System.Windows;

namespace BackItUp.Infrastructure.Models
{
    public class ActionCommandInfo : NotificationObject
    {
        private ActionCommandType type;
        public ActionCommandType Type
        {
            get { return type; }
            set 
            {
                type = value;
                RaisePropertyChanged("Type");
            }
        }

        private string name = string.Empty;
        public string Name
        {
            get { return name; }
            set 
            {
                name = value;
                RaisePropertyChanged("Name");
            }
        }

        private ICommand command;
        public ICommand Command
        {
            get { return command; }
            set 
            {
                command = value;
                RaisePropertyChanged("Command");
            }
        }

        /// <summary>
        /// Starts enabled; job rows turn Edit and Delete off while their job is in progress and
        /// back on when it is not.
        /// </summary>
        private bool isEnabled = true;
        public bool IsEnabled
        {
            get { return isEnabled; }
            set
            {
                isEnabled = value;
                RaisePropertyChanged("IsEnabled");
            }
        }

        /// <summary>
        /// Left at the enum default, Visible, until a row hides the entry.
        /// </summary>
        private Visibility visibility;
        public Visibility Visibility
        {
            get { return visibility; }
            set
            {
                visibility = value;
                RaisePropertyChanged("Visibility");
            }
        }
    }
}
