using System;
using System.Data.SQLite;
using System.IO;
using A;

namespace TalveLor
{
    /// <summary>
    /// The core start: opens the program's database, lays the schema of the stores that can run,
    /// and starts them. The stores whose SQL is hidden are not started.
    /// </summary>
    internal static class CoreModule
    {
        internal const string DatabaseFileName = "TalveLor.db";

        /// <summary>
        /// The connection that the stores run on, closed when a later start replaces it.
        /// </summary>
        private static SQLiteConnection connection;

        /// <summary>
        /// The database file: the TALVELOR_DATABASE setting, else TalveLor.db in the user's local
        /// application data.
        /// </summary>
        internal static string DatabasePath =>
            Environment.GetEnvironmentVariable("TALVELOR_DATABASE")
            ?? Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "TalveLor", DatabaseFileName);

        internal static void Initialize()
        {
            string path = Path.GetFullPath(DatabasePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            SQLiteConnection previous = connection;
            connection = new SQLiteConnection("Data Source=" + path);
            connection.Open();

            using (var schema = new StreamReader(typeof(CoreModule).Assembly.GetManifestResourceStream("TalveLor.Schema.sql")))
            using (var command = new SQLiteCommand(schema.ReadToEnd(), connection))
            {
                command.ExecuteNonQuery();
            }

            // DirSyncStore starts its two list stores, NoteAuthorData and SqliteDatabaseUtil, and
            // Contents its link store, BlobDat.
            DirSyncStore.Init(connection);
            NoteData.Connect(connection);
            Contents.Initialize(connection);
            previous?.Dispose();
        }
    }
}
