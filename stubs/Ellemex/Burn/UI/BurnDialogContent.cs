// Stand-in for the vendor burn library (Ellemex.Framework.Burn): this machine has no optical drive.
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Ellemex.Framework.Burn.BurnAPIModel;

namespace Ellemex.Framework.Burn.UI
{
    /// <summary>
    /// Builds the plain content shared by the burn dialogs.
    /// </summary>
    internal static class BurnDialogContent
    {
        /// <summary>
        /// Gives the window a title, a line about the drives found, and a Close button.
        /// </summary>
        internal static void Build(Window window, string title, BurnEngine engine)
        {
            int deviceCount = engine.Devices.Cast<object>().Count();
            string text = deviceCount == 0
                ? "No optical drive was found."
                : string.Format("{0} optical drive(s) found.", deviceCount);

            window.Title = title;
            window.SizeToContent = SizeToContent.WidthAndHeight;
            window.ResizeMode = ResizeMode.NoResize;
            window.ShowInTaskbar = false;
            window.WindowStartupLocation = WindowStartupLocation.CenterOwner;

            var message = new TextBlock
            {
                Text = text,
                Margin = new Thickness(0, 0, 0, 12),
                TextWrapping = TextWrapping.Wrap,
                MaxWidth = 360,
            };

            var closeButton = new Button
            {
                Content = "Close",
                MinWidth = 80,
                IsDefault = true,
                IsCancel = true,
                HorizontalAlignment = HorizontalAlignment.Right,
            };
            closeButton.Click += (sender, e) => window.Close();

            var panel = new StackPanel { Margin = new Thickness(16) };
            panel.Children.Add(message);
            panel.Children.Add(closeButton);
            window.Content = panel;
        }

        /// <summary>
        /// Throws when a dialog argument is missing.
        /// </summary>
        internal static void CheckArguments(BurnEngine engine, object context)
        {
            if (engine == null)
            {
                throw new ArgumentNullException("engine");
            }

            if (context == null)
            {
                throw new ArgumentNullException("context");
            }
        }
    }
}
