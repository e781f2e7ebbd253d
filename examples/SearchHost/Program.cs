using System;
using System.Windows;
using QBSearchUI;

namespace SearchHost
{
    /// <summary>
    /// Hosts the search panel the way the accounting application does: a window whose content is
    /// a new MainSearchWindow, whose view model is released when the window closes.
    /// </summary>
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Window window = new Window() { Title = "Search", Width = 900, Height = 650 };
            window.Content = new MainSearchWindow();
            window.Closed += (sender, e) => MainSearchWindow.ReleaseViewModelInstance();
            new Application().Run(window);
        }
    }
}
