using System.Windows;
using System.Windows.Controls;
using BackItUp.Infrastructure;
using Utilities.Common;

namespace BackItUp
{
    /// <summary>
    /// The main window: the Home, Sync jobs and New sync job buttons above MainRegion.
    /// </summary>
    public class MainWindow : Window
    {
        public MainWindow()
        {
            Title = "BackItUp";
            Width = 800;
            Height = 600;
            // Created here, so App can add it as MainRegion as soon as the window is constructed.
            MainRegion = new ContentControl();

            var buttons = new StackPanel { Orientation = Orientation.Horizontal, Margin = new Thickness(4) };
            // The controller is looked up at click time, not when the window is built.
            buttons.Children.Add(CreateButton("IDS_HOME", (s, e) => ViewController.Instance.GotoHomeView(null)));
            buttons.Children.Add(CreateButton("IDS_SYNC_JOBS", (s, e) => ViewController.Instance.GotoSyncView(null)));
            buttons.Children.Add(CreateButton("IDS_NEW_SYNC_JOB", (s, e) => ViewController.Instance.GotoSyncFolderSelectView(null)));

            var panel = new DockPanel();
            DockPanel.SetDock(buttons, Dock.Top);
            panel.Children.Add(buttons);
            // The last child fills the space left below the docked buttons.
            panel.Children.Add(MainRegion);
            Content = panel;
        }

        public ContentControl MainRegion { get; private set; }

        private static Button CreateButton(string textKey, RoutedEventHandler click)
        {
            // The key is looked up in the resources; the key itself is not shown.
            var button = new Button { Content = ResourceProvider.LoadString(textKey), Margin = new Thickness(4), Padding = new Thickness(8, 2, 8, 2) };
            button.Click += click;
            return button;
        }
    }
}
