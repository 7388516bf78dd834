using System.IO;

namespace TalveLor
{
    internal sealed class MigrationCheckResult
    {
        internal bool IsAvailable;

        /// <summary>
        /// The old profile's full path when it can be migrated, else null.
        /// </summary>
        internal string Identifier;
    }

    /// <summary>
    /// Checks whether an old profile can be migrated: it can when its folder holds the old sync
    /// database, the file that the core start keeps its stores in.
    /// </summary>
    internal sealed class MigrationChecker
    {
        private static readonly MigrationChecker instance = new MigrationChecker();

        internal static MigrationChecker GetInstance()
        {
            return instance;
        }

        internal MigrationCheckResult Check(string oldProfilePath)
        {
            bool available = oldProfilePath != null && File.Exists(Path.Combine(oldProfilePath, CoreModule.DatabaseFileName));
            return new MigrationCheckResult { IsAvailable = available, Identifier = available ? Path.GetFullPath(oldProfilePath) : null };
        }
    }
}
