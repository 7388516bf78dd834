using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Data.SQLite;
using System.Data.Common;

namespace A
{
    /// <summary>
    /// Stores and reads summary records in the database.
    /// </summary>
    internal static class SummaryStore
    {
        /// <summary>
        /// Init must run before Create or Read, since both use this connection.
        /// </summary>
        private static SQLiteConnection _db = null;
        private static long _seq = -1;

        /// <summary>
        /// Initializes this store.
        /// </summary>
        /// <param name="db">database connection</param>
        internal static void Init(SQLiteConnection db)
        {
            _db = db;

            using (var cmd = new SQLiteCommand(AR.A(102854), _db))
            {
                var obj = cmd.ExecuteScalar();
                // An empty table yields DBNull, which leaves the counter at -1, so the first
                // Create hands out 0. A stored highest value of 41 makes the next one 42.
                _seq = DBNull.Value.Equals(obj) ? -1 : Int64.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// Creates a summary record in the database.
        /// </summary>
        /// <param name="summary">summary to create</param>
        /// <param name="ID">ID of revision to which to attach summary</param>
        /// <returns>true if record created successfully, false otherwise</returns>
        internal static bool Create(CalendarAttendee summary, long ID)
        {
            // The number is reserved before the insert runs, so concurrent callers never share
            // one. A number whose insert fails is not handed out again.
            long seq = Interlocked.Increment(ref _seq);

            using (var cmd = new SQLiteCommand(AR.A(102949), _db))
            {
                // A null summary or null field is stored as NULL rather than skipped, so a row is
                // written either way.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(103861), summary == null || summary.Email == null ? DBNull.Value : summary.Email));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(103898), summary == null || summary.Name == null ? DBNull.Value : summary.Name));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(103933), summary != null && summary.Status != null ? summary.Status : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(103972), summary != null && summary.Type != null ? summary.Type : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), ID));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5270), seq));

                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Reads all summary records from the database attached to a given 
        /// revision.
        /// </summary>
        /// <param name="ID">ID of revision to query</param>
        /// <returns>list of summary records</returns>
        internal static List<CalendarAttendee> Read(long ID)
        {
            var list = new List<CalendarAttendee>();

            using (var cmd = new SQLiteCommand(AR.A(104007), _db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), ID));
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var record = new CalendarAttendee();
                        // Column positions must stay in step with the order of the select query.
                        record.Email = rdr.IsDBNull(0) ? null : rdr.GetString(0);
                        record.Name = rdr.IsDBNull(1) ? null : rdr.GetString(1);
                        // Byte values are stored as integers and narrowed back to byte on read.
                        record.Status = rdr.IsDBNull(2) ? null : (byte?)rdr.GetInt32(2);
                        record.Type = rdr.IsDBNull(3) ? null : (byte?)rdr.GetInt32(3);
                        rdr.GetInt64(4);

                        list.Add(record);
                    }
                }
            }

            return list;
        }
    }
}
