/*
 * Runs a one-time migration check of the old profile on a background thread and shows its outcome
 * on whichever migration page was loaded last. All instances share a lock, the worker thread, the
 * identifier found by a successful check and the active page through static fields. Leaving and
 * re-entering the page therefore reuses a finished or running check instead of starting another.
 * The worker posts its outcome back to the UI dispatcher, where success enables Continue and
 * failure shows a message that is re-read when the language changes. Continue hands the stored
 * identifier on to the run page.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using System.Threading;

namespace TalveLor
{
    /// <summary>
    /// MigrationPage.xaml に対する相互作用ロジック
    /// </summary>
    public sealed partial class MigrationPage : Page
    {
        /// <summary>
        /// Supplies a message on demand, so the text can be fetched again in the current language
        /// after a language switch.
        /// </summary>
        delegate String TextSource();
        /// <summary>
        /// Guards the static check state and the error delegate during load, retry and the worker's
        /// two end handlers.
        /// </summary>
        private static Object someActiveMonitorObject = new Object();
        /// <summary>
        /// Non-null while a check is running; cleared on the UI thread by either end handler, which
        /// lets Retry start a new one.
        /// </summary>
        private static Thread someActiveMonitorThread = null; // Thread
        /// <summary>
        /// Set by the worker only when the check reports availability; once non-null, any later
        /// load shows success at once.
        /// </summary>
        private static String someActiveMonitorGuid = null;
        /// <summary>
        /// Set by the failure handler on the active page; unlike the other state it belongs to one
        /// instance.
        /// </summary>
        private TextSource someActiveFixedContinueError = null;
        /// <summary>
        /// The page loaded last. The check's outcome is shown on it, even when the page that
        /// started the check has since been left.
        /// </summary>
        private static MigrationPage someActivePage = null;
        internal MigrationPage()
        {
            InitializeComponent();
            // Starts with the error panel hidden and empty; Page_Loaded chooses which state to
            // show.
            StartProgressPanel.Visibility = Visibility.Collapsed;
            StartProgressText.Text = "";
            MoreGlobalModule.ApplyFrame(RootBorder);
        }

        // 「画面を開くと」
        private void Page_Loaded(Object sender, RoutedEventArgs e)
        {
            // When migration is blocked the page is left at once, before any logging or check.
            if (CommonGlobals.MigrationBlocked)
            {
                NavigationService.GoBack();
                return;
            }
            String threadInfo = StringTable.Get(906) + MoreGlobalModule.CurrentThreadId;
            Console.WriteLine(DateTime.Now.ToString() + threadInfo + StringTable.Get(127094));

            // ウインドウGoodサイズ
            MoreGlobalModule.AdjustWindow(GoodBox, LanguageButton);
            MoreGlobalModule.Text.Apply(this);

            // スレッド行为
            lock (someActiveMonitorObject)
            {
                // Recorded first so that a worker already running reports its outcome to this
                // newest page.
                someActivePage = this;
                // チェック済み
                if (someActiveMonitorGuid != null)
                {
                    ShowSuccess();
                    return;
                }
                // エラー表示中
                if (someActiveFixedContinueError != null)
                {
                    ShowError(someActiveFixedContinueError);
                    return;
                }
                // Starts a thread only if none is running, so reloading during a check just shows
                // progress again.
                StartMonitorThread();
                ShowProgress();
            }
        }

        // チェックスレッド開始
        private void StartMonitorThread()
        {
            // Callers hold the lock, so this null test keeps at most one worker alive.
            if (someActiveMonitorThread == null)
            {
                someActiveMonitorThread = new Thread(new ThreadStart(MonitorThread));
                // A background thread does not keep the process alive on exit.
                someActiveMonitorThread.IsBackground = true;
                someActiveMonitorThread.Name = StringTable.Get(127177);
                someActiveMonitorThread.Start();
            }
        }

        // 処理中の表示
        private void ShowProgress()
        {
            StartProgressPanel.Visibility = Visibility.Collapsed;
            StartProgressText.Text = "";
            // Indeterminate because the check reports no intermediate progress.
            CheckProgressBar.IsIndeterminate = true;
            CheckProgressBar.Visibility = Visibility.Visible;
            ProgressText.Visibility = Visibility.Visible;
            SuccessText.Visibility = Visibility.Collapsed;
        }

        // 成功の表示
        private void ShowSuccess()
        {
            StartProgressPanel.Visibility = Visibility.Collapsed;
            StartProgressText.Text = "";
            CheckProgressBar.IsIndeterminate = false;
            CheckProgressBar.Minimum = 0d;
            CheckProgressBar.Maximum = 100d;
            CheckProgressBar.Value = 100d;
            CheckProgressBar.Visibility = Visibility.Collapsed;
            ProgressText.Visibility = Visibility.Collapsed;
            SuccessText.Visibility = Visibility.Visible;
            ContinueButton.IsEnabled = true;
        }

        // エラーの表示
        private void ShowError(TextSource errorText)
        {
            StartProgressText.Text = errorText.Invoke();
            StartProgressPanel.Visibility = Visibility.Visible;
            CheckProgressBar.IsIndeterminate = false;
            CheckProgressBar.Visibility = Visibility.Collapsed;
            ProgressText.Visibility = Visibility.Collapsed;
            SuccessText.Visibility = Visibility.Collapsed;
            ContinueButton.IsEnabled = false;
        }

        // 画面閉じといたら
        private void Page_Unloaded(Object sender, RoutedEventArgs e)
        {
            String threadInfo = StringTable.Get(906) + MoreGlobalModule.CurrentThreadId;
            Console.WriteLine(DateTime.Now.ToString() + threadInfo + StringTable.Get(127228));
        }

        // 状態チェック（ワーカースレッド）
        private void MonitorThread()
        {
            String threadInfo = StringTable.Get(906) + MoreGlobalModule.CurrentThreadId;
            Console.WriteLine(DateTime.Now.ToString() + threadInfo + StringTable.Get(127315));

            // Runs outside the lock, so the UI thread is not blocked while the check and core
            // initialization run.
            MigrationCheckResult lastProposal = MigrationChecker.GetInstance().Check(CommonGlobals.OldProfilePath);
            Console.WriteLine(DateTime.Now.ToString() + threadInfo + StringTable.Get(127382));

            // Initialization runs whatever the check outcome was.
            CoreModule.Initialize();
            Console.WriteLine(DateTime.Now.ToString() + threadInfo + StringTable.Get(127469));

            if (lastProposal.IsAvailable)
            {
                // Written before the dispatch, so a page loaded before the handler runs already
                // shows success.
                someActiveMonitorGuid = lastProposal.Identifier;
                // BeginInvoke queues the handler without waiting; the handler reports to the
                // active page, not necessarily to this one.
                this.Dispatcher.BeginInvoke(new Action(ThreadSuccessEnd));
                return;
            }
            this.Dispatcher.BeginInvoke(new Action(ThreadFatalEnd));
        }

        // 再試行
        private void RetryButton_Click(Object sender, RoutedEventArgs e)
        {
            lock (someActiveMonitorObject)
            {
                StartMonitorThread();
                ShowProgress();
            }
        }

        // 続行
        private void ContinueButton_Click(Object sender, RoutedEventArgs e)
        {
            // ShowSuccess is the only code here that enables this button, and it runs only once
            // the identifier is set.
            CommonGlobals.MigrationSource = someActiveMonitorGuid;
            Page nextPage = new MigrationRunPage();
            NavigationService.Navigate(nextPage);
        }

        // 言語
        private void LanguageButton_Click(Object sender, RoutedEventArgs e)
        {
            MoreGlobalModule.ToggleLanguage(LanguageButton);

            MoreGlobalModule.Text.Apply(this);
            // Re-invokes the stored delegate so the shown error follows the new language.
            if (someActiveFixedContinueError != null)
            {
                StartProgressText.Text = someActiveFixedContinueError.Invoke();
            }
        }

        // 正常系
        private void ThreadSuccessEnd()
        {
            lock (someActiveMonitorObject)
            {
                // Clearing the thread inside the lock lets a later Retry start a fresh worker.
                someActiveMonitorThread = null;
                someActivePage.ShowSuccess();
            }
        }

        // 異常系
        private void ThreadFatalEnd()
        {
            lock (someActiveMonitorObject)
            {
                someActiveMonitorThread = null;
                // The lambda reads the text each time it is invoked, so later language changes
                // reach the message.
                someActivePage.someActiveFixedContinueError = () => MoreGlobalModule.Text.MigrationErrorText;
                someActivePage.ShowError(someActivePage.someActiveFixedContinueError);
            }
        }
    }
}
