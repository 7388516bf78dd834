namespace TalveLor
{
    /// <summary>
    /// State shared by the screens of the desktop app.
    /// </summary>
    internal static class CommonGlobals
    {
        /// <summary>
        /// When set, the migration screen goes straight back.
        /// </summary>
        internal static bool MigrationBlocked;

        /// <summary>
        /// The old profile to migrate from, as given on the command line.
        /// </summary>
        internal static string OldProfilePath;

        /// <summary>
        /// The source that the check found, handed on by Continue.
        /// </summary>
        internal static string MigrationSource;
    }
}
