/*
 * Walks up the WPF visual or logical tree from an element to find an ancestor of a given type that
 * passes a predicate, and works with the native window behind an element. The simpler
 * TryFindAncestor overloads funnel into the three-argument form, and TryFindSelfOrAncestor checks
 * the element itself before delegating. ShowWindow gets the native handle through GetHandle and
 * passes it, with the command, to WinAPI.
 */
using System.Windows;
using System.Windows.Media;
using System;

namespace BackItUp.Infrastructure.Extensions
{
    using BackItUp.Infrastructure.NativeWindow;
    using Utilities.Common;

    public static class DependencyObjectExtensions
    {
        public static T TryFindAncestor<T>(this DependencyObject item) where T : DependencyObject
        {
            return TryFindAncestor<T>(item, x => true);
        }

        public static T TryFindAncestor<T>(this DependencyObject item, Predicate<T> match) where T : DependencyObject
        {
            return TryFindAncestor<T>(item, null, match);
        }

        /// <summary>
        /// Starts from the parent, never the item itself. At each step a Visual moves to its visual
        /// parent and anything else to its logical parent, so the walk can cross from a visual tree
        /// into logical content. Reaching commonAncestor ends the search with null before that node
        /// is tested. When commonAncestor is null, the same check ends the walk at the tree root. A
        /// null match throws only once a node of type T is reached.
        /// </summary>
        public static T TryFindAncestor<T>(this DependencyObject item, DependencyObject commonAncestor, Predicate<T> match) where T : DependencyObject
        {
            while (item != null)
            {
                if (item is Visual)
                {
                    item = VisualTreeHelper.GetParent(item);
                }
                else
                {
                    item = System.Windows.LogicalTreeHelper.GetParent(item);
                }

                if (item == commonAncestor)
                {
                    return null;
                }

                var target = item as T;
                if (target != null && match == null)
                {
                    throw new ArgumentNullException("match");
                }
                if (target != null && match(target))
                {
                    return target;
                }
            }

            return null;
        }

        public static T TryFindSelfOrAncestor<T>(this DependencyObject item) where T : DependencyObject
        {
            var target = item as T;
            if (target != null)
            {
                return target;
            }

            return TryFindAncestor<T>(item);
        }

        public static void ShowWindow(this DependencyObject window, ShowWindowCommand cmdShow)
        {
            var handle = window.GetHandle();

            // Show is skipped for a window that is already visible; every other command is passed
            // through.
            if (cmdShow == ShowWindowCommand.Show
                && WinAPI.IsWindowVisible(handle))
            {
                return;
            }

            WinAPI.ShowWindow(handle, (int)cmdShow);
        }

        public static IntPtr GetHandle(this DependencyObject window)
        {
            // Only an element hosted in an HwndSource has a native handle; otherwise Trace.Fail
            // reports it and IntPtr.Zero is returned.
            var src = PresentationSource.FromDependencyObject(window) as System.Windows.Interop.HwndSource;
            if (src != null)
            {
                return src.Handle;
            }

            System.Diagnostics.Trace.Fail("unable to get window handle");
            return IntPtr.Zero;
        }
    }
}
