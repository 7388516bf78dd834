/*
 * Has the same structure as PrimaryChangeJournal, but with its own command texts, its own id
 * parameter name, and separate connection and counter fields. The two journals therefore number
 * their stamps independently, and each needs its own Initialize call.
 */
namespace A
{
    using System;
    using System.Collections.Generic;
    using System.Data.SQLite;
    using System.Threading;

    internal static class SecondaryChangeJournal
    {
        private static SQLiteConnection dbConnection = null;
        private static long lastTimestamp = -1;

        internal static void Initialize(SQLiteConnection connection)
        {
            dbConnection = connection;
            using (SQLiteCommand command = new SQLiteCommand(AR.A(73182), dbConnection))
            {
                object result = command.ExecuteScalar();
                // An empty result (DBNull) leaves the counter at -1, so the first stamp is 0.
                // Otherwise stamping continues one above the stored number.
                lastTimestamp = DBNull.Value.Equals(result) ? -1 : long.Parse(result.ToString());
            }
        }

        internal static bool Add(string id, long value)
        {
            // The increment is atomic, so each caller receives a distinct stamp even when calls
            // run concurrently.
            long timestamp = Interlocked.Increment(ref lastTimestamp);
            using (SQLiteCommand command = new SQLiteCommand(AR.A(73269), dbConnection))
            {
                command.Parameters.Add(new SQLiteParameter(AR.A(73695), id == null ? DBNull.Value : id));
                command.Parameters.Add(new SQLiteParameter(AR.A(11671), value));
                command.Parameters.Add(new SQLiteParameter(AR.A(5270), timestamp));
                return command.ExecuteNonQuery() > 0;
            }
        }

        internal static List<string> GetChangedSince(long timestamp)
        {
            List<string> ids = new List<string>();
            using (SQLiteCommand command = new SQLiteCommand(AR.A(73716), dbConnection))
            {
                command.Parameters.Add(new SQLiteParameter(AR.A(11671), timestamp));
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        string id = null;
                        // A NULL id becomes a null entry in the returned list rather than being
                        // skipped.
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
