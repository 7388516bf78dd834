/*
 * Records an id and a value through SQL commands on one shared static connection, stamping each
 * row with a process-wide counter. Initialize stores the connection and seeds the counter from a
 * scalar query, so it must run before Add or GetChangedSince.
 */
namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Threading;

    internal static class PrimaryChangeJournal
    {
        private static SQLiteConnection dbConnection = null;
        private static long lastTimestamp = -1;

        internal static void Initialize(SQLiteConnection connection)
        {
            dbConnection = connection;
            using (SQLiteCommand command = new SQLiteCommand(AR.A(72337), dbConnection))
            {
                object result = command.ExecuteScalar();
                // A DBNull result leaves the counter at -1, so the first Add stamps 0. A result of
                // 41 makes the next Add stamp 42.
                lastTimestamp = DBNull.Value.Equals(result) ? -1 : long.Parse(result.ToString());
            }
        }

        internal static bool Add(string id, long value)
        {
            // Interlocked.Increment gives concurrent callers distinct stamps. The counter advances
            // even if the insert then affects no rows.
            long timestamp = Interlocked.Increment(ref lastTimestamp);
            using (SQLiteCommand command = new SQLiteCommand(AR.A(72430), dbConnection))
            {
                command.Parameters.Add(new SQLiteParameter(AR.A(11644), id == null ? DBNull.Value : id));
                command.Parameters.Add(new SQLiteParameter(AR.A(11671), value));
                command.Parameters.Add(new SQLiteParameter(AR.A(5270), timestamp));
                return command.ExecuteNonQuery() > 0;
            }
        }

        internal static List<string> GetChangedSince(long timestamp)
        {
            List<string> ids = new List<string>();
            using (SQLiteCommand command = new SQLiteCommand(AR.A(72874), dbConnection))
            {
                // The argument is bound under the same parameter name that Add uses for value, not
                // the name Add uses for the timestamp.
                command.Parameters.Add(new SQLiteParameter(AR.A(11671), timestamp));
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string id = null;
                        id = reader.IsDBNull(0) ? null : reader.GetString(0);
                        reader.GetInt64(1);
                        ids.Add(id);
                    }
                }
            }

            return ids;
        }
    }
}
