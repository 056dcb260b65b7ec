using System.Windows.Media;
using Microsoft.Practices.Prism.ViewModel;

namespace BackItUp.Common
{
    /// <summary>
    /// One choice of a list on a screen: its value (ID), title, images and checked state.
    /// </summary>
    public class PresentationSourceItem : NotificationObject
    {
        private bool isChecked;

        /// <summary>
        /// Title stays null with this constructor, and IsEnable starts false.
        /// </summary>
        public PresentationSourceItem(object id)
        {
            ID = id;
        }

        public PresentationSourceItem(object id, string title)
        {
            ID = id;
            Title = title;
        }

        public object ID { get; private set; }

        public string Title { get; set; }

        public ImageSource Image { get; set; }

        public ImageSource ImagePressed { get; set; }

        public bool IsEnable { get; set; }

        public bool IsProFeature { get; set; }

        /// <summary>
        /// Only IsChecked notifies bindings; a change to the other properties is not shown by a
        /// view already bound to them.
        /// </summary>
        public bool IsChecked
        {
            get { return isChecked; }
            set
            {
                isChecked = value;
                RaisePropertyChanged("IsChecked");
            }
        }
    }
}
