// Stand-in for Prism 4 (not served by NuGet here): the navigation journal of a Region.
using System;
using System.Collections.Generic;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>Keeps the current entry, a back stack and a forward stack of a region's navigation.</summary>
    internal sealed class RegionNavigationJournal : IRegionNavigationJournal
    {
        private readonly Stack<Uri> backStack = new Stack<Uri>();
        private readonly Stack<Uri> forwardStack = new Stack<Uri>();
        private readonly Action<Uri, Action> navigateWithoutRecording;
        private Uri currentEntry;

        /// <summary>
        /// Creates a journal. <paramref name="navigateWithoutRecording"/> navigates the region to a Uri
        /// without recording it, and calls the given action once the view is active, before the
        /// view is told it was navigated to (it is not called when the navigation fails).
        /// </summary>
        public RegionNavigationJournal(Action<Uri, Action> navigateWithoutRecording)
        {
            if (navigateWithoutRecording == null)
            {
                throw new ArgumentNullException("navigateWithoutRecording");
            }

            this.navigateWithoutRecording = navigateWithoutRecording;
        }

        public bool CanGoBack
        {
            get { return this.backStack.Count > 0; }
        }

        public bool CanGoForward
        {
            get { return this.forwardStack.Count > 0; }
        }

        /// <summary>Records a new navigation: the current entry goes onto the back stack, forward is cleared.</summary>
        public void RecordNavigation(Uri target)
        {
            if (this.currentEntry != null)
            {
                this.backStack.Push(this.currentEntry);
            }

            this.forwardStack.Clear();
            this.currentEntry = target;
        }

        /// <summary>Navigates back; the stacks change only when the navigation succeeds. Does nothing when there is no entry.</summary>
        public void GoBack()
        {
            if (!this.CanGoBack)
            {
                return;
            }

            Uri target = this.backStack.Peek();
            this.navigateWithoutRecording(target, () => this.CompleteGoBack(target));
        }

        private void CompleteGoBack(Uri target)
        {
            if (this.currentEntry != null)
            {
                this.forwardStack.Push(this.currentEntry);
            }

            this.backStack.Pop();
            this.currentEntry = target;
        }
    }
}
