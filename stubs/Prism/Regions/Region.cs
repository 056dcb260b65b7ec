// Stand-in for Prism 4 (not served by NuGet here): Region, a named region that shows one active view in a ContentControl.
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using CommonServiceLocator;

namespace Microsoft.Practices.Prism.Regions
{
    /// <summary>
    /// A region that keeps named views and shows its one active view as the host's Content
    /// (with no host it only tracks the active view). Use it on the UI thread.
    /// </summary>
    public class Region : IRegion
    {
        private readonly string name;
        private readonly ContentControl host;
        private readonly List<KeyValuePair<string, object>> views = new List<KeyValuePair<string, object>>();
        private readonly RegionNavigationJournal journal;
        private readonly RegionNavigationService navigationService;
        private object activeView;

        /// <summary>Creates a region; <paramref name="host"/> may be null.</summary>
        public Region(string name, ContentControl host)
        {
            if (name == null)
            {
                throw new ArgumentNullException("name");
            }

            this.name = name;
            this.host = host;
            this.journal = new RegionNavigationJournal((target, onActivated) => this.Navigate(target, null, onActivated));
            this.navigationService = new RegionNavigationService(this, this.journal);
        }

        /// <summary>The region's name.</summary>
        public string Name
        {
            get { return this.name; }
        }

        /// <summary>Any object the program keeps with the region.</summary>
        public object Context { get; set; }

        /// <summary>The region's navigation service.</summary>
        public IRegionNavigationService NavigationService
        {
            get { return this.navigationService; }
        }

        /// <summary>Set by the region collection of the RegionManager the region is added to.</summary>
        internal RegionViewRegistry ViewRegistry { get; set; }

        /// <summary>The view added under that name, or null.</summary>
        public object GetView(string viewName)
        {
            foreach (KeyValuePair<string, object> entry in this.views)
            {
                if (entry.Key != null && string.Equals(entry.Key, viewName, StringComparison.Ordinal))
                {
                    return entry.Value;
                }
            }

            return null;
        }

        /// <summary>Adds a view under a name; throws InvalidOperationException if the name is taken.</summary>
        public void Add(object view, string viewName)
        {
            if (view == null)
            {
                throw new ArgumentNullException("view");
            }

            if (viewName != null && this.GetView(viewName) != null)
            {
                throw new InvalidOperationException("Region '" + this.name + "' already has a view named '" + viewName + "'.");
            }

            this.views.Add(new KeyValuePair<string, object>(viewName, view));
        }

        /// <summary>Removes a view, clearing the host if it was active; throws ArgumentException if absent.</summary>
        public void Remove(object view)
        {
            int removed = this.views.RemoveAll(entry => ReferenceEquals(entry.Value, view));
            if (removed == 0)
            {
                throw new ArgumentException("The view is not in region '" + this.name + "'.", "view");
            }

            if (ReferenceEquals(this.activeView, view))
            {
                this.activeView = null;
                if (this.host != null)
                {
                    this.host.Content = null;
                }
            }
        }

        /// <summary>Navigates on the calling thread to the view named by the target, up to any '?'.</summary>
        public void RequestNavigate(Uri target, Action<NavigationResult> navigationCallback)
        {
            this.Navigate(target, navigationCallback, null);
        }

        /// <summary>
        /// Navigates; <paramref name="onActivated"/> null records the target in the journal,
        /// otherwise it is called instead (the journal's own GoBack).
        /// </summary>
        private void Navigate(Uri target, Action<NavigationResult> navigationCallback, Action onActivated)
        {
            if (target == null)
            {
                throw new ArgumentNullException("target");
            }

            Action<NavigationResult> callback = navigationCallback ?? (result => { });
            NavigationContext context = new NavigationContext(this.navigationService, target);

            object view = this.FindOrCreateView(GetViewName(target));
            if (view == null)
            {
                callback(new NavigationResult(context, false));
                return;
            }

            object previous = this.activeView;
            if (previous != null && !ReferenceEquals(previous, view))
            {
                NotifyNavigatedFrom(previous, context);
            }

            this.activeView = view;
            if (this.host != null)
            {
                this.host.Content = view;
            }

            if (onActivated == null)
            {
                this.journal.RecordNavigation(target);
            }
            else
            {
                onActivated();
            }

            NotifyNavigatedTo(view, context);
            callback(new NavigationResult(context, true));
        }

        private object FindOrCreateView(string viewName)
        {
            object view = this.GetView(viewName);
            if (view != null || this.ViewRegistry == null)
            {
                return view;
            }

            foreach (Type viewType in this.ViewRegistry.GetViewTypes(this.name))
            {
                if (string.Equals(viewType.Name, viewName, StringComparison.Ordinal))
                {
                    view = ServiceLocator.Current.GetInstance(viewType);
                    if (view != null)
                    {
                        this.Add(view, viewName);
                    }

                    return view;
                }
            }

            return null;
        }

        private static string GetViewName(Uri target)
        {
            string text = target.OriginalString;
            int queryStart = text.IndexOf('?');
            return queryStart < 0 ? text : text.Substring(0, queryStart);
        }

        private static void NotifyNavigatedFrom(object view, NavigationContext context)
        {
            Notify(view, aware => aware.OnNavigatedFrom(context));
        }

        private static void NotifyNavigatedTo(object view, NavigationContext context)
        {
            Notify(view, aware => aware.OnNavigatedTo(context));
        }

        /// <summary>Calls the view, then its DataContext, where it is INavigationAware.</summary>
        private static void Notify(object view, Action<INavigationAware> call)
        {
            foreach (object target in new[] { view, GetDataContext(view) })
            {
                INavigationAware aware = target as INavigationAware;
                if (aware != null)
                {
                    call(aware);
                }
            }
        }

        /// <summary>The view's DataContext when it is a FrameworkElement and not the view itself, else null.</summary>
        private static object GetDataContext(object view)
        {
            FrameworkElement element = view as FrameworkElement;
            if (element == null || ReferenceEquals(element.DataContext, view))
            {
                return null;
            }

            return element.DataContext;
        }
    }
}
