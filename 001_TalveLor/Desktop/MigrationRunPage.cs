using System.Windows;
using System.Windows.Controls;

namespace TalveLor
{
    /// <summary>
    /// The page that Continue opens: the migration from the source that the check found.
    /// </summary>
    internal sealed class MigrationRunPage : Page
    {
        internal MigrationRunPage()
        {
            this.Content = new TextBlock { Text = MoreGlobalModule.Text.Get(7) + CommonGlobals.MigrationSource, Margin = new Thickness(16) };
        }
    }
}
