using System;
using System.Windows;
using System.Windows.Navigation;

namespace TalveLor
{
    /// <summary>
    /// The desktop app: the old profile to migrate from is its first argument.
    /// </summary>
    internal static class App
    {
        [STAThread]
        internal static int Main(String[] args)
        {
            CommonGlobals.OldProfilePath = args.Length > 0 ? args[0] : null;
            var application = new Application();
            var window = new NavigationWindow();
            window.Navigate(new MigrationPage());
            return application.Run(window);
        }
    }
}
