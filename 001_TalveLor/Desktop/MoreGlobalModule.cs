using System.Windows;
using System.Windows.Controls;

namespace TalveLor
{
    /// <summary>
    /// What the desktop screens share: their frame and window size, their texts in the current
    /// language, and the thread id of the log lines.
    /// </summary>
    internal static class MoreGlobalModule
    {
        /// <summary>
        /// 0 or 1: the language that the screens show.
        /// </summary>
        private static int language;

        internal static int CurrentThreadId => A.GlobalModule.CurrentThreadId;

        internal static void ApplyFrame(Border frame)
        {
            frame.BorderBrush = SystemColors.ActiveBorderBrush;
            frame.BorderThickness = new Thickness(1);
            frame.Padding = new Thickness(16);
        }

        /// <summary>
        /// Sizes the window to the page, wide enough that a switch of language doesn't resize it.
        /// </summary>
        internal static void AdjustWindow(Grid content, Button languageButton)
        {
            Window window = Window.GetWindow(content);
            if (window != null)
            {
                window.SizeToContent = SizeToContent.WidthAndHeight;
            }
            content.MinWidth = 480;
            languageButton.MinWidth = 96;
        }

        /// <summary>
        /// Switches the language; the page then shows its texts, the button's among them, again
        /// through Text.Apply.
        /// </summary>
        internal static void ToggleLanguage(Button languageButton)
        {
            language = 1 - language;
        }

        /// <summary>
        /// The screens' texts, all from the hidden string table: the first language's from id
        /// 127500 on, the second's from 127600 on.
        /// </summary>
        internal static class Text
        {
            internal static string Get(int text) => In(language, text);

            /// <summary>
            /// The language button names the language it switches to.
            /// </summary>
            internal static string OtherLanguageName => In(1 - language, 5);

            private static string In(int textLanguage, int text) => StringTable.Get(127500 + 100 * textLanguage + text);

            internal static string MigrationErrorText => Get(6);

            internal static void Apply(MigrationPage page)
            {
                page.TitleText.Text = Get(0);
                page.ProgressText.Text = Get(1);
                page.SuccessText.Text = Get(2);
                page.RetryButton.Content = Get(3);
                page.ContinueButton.Content = Get(4);
                page.LanguageButton.Content = OtherLanguageName;
            }
        }
    }
}
