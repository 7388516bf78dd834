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
    /// Stores and reads tag records in the database.
    /// </summary>
    internal static class TagStore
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

            using (var cmd = new SQLiteCommand(AR.A(104547), _db))
            {
                var obj = cmd.ExecuteScalar();
                // DBNull from an empty table leaves -1, so the first tag gets 0. Otherwise
                // numbering resumes one above the stored value.
                _seq = DBNull.Value.Equals(obj) ? -1 : Int64.Parse(obj.ToString());
            }
        }

        /// <summary>
        /// Creates a tag record in the database.
        /// </summary>
        /// <param name="tag">tag to create</param>
        /// <param name="ID">ID of revision to which to attach tag</param>
        /// <returns>true if record created successfully, false otherwise</returns>
        internal static bool Create(string tag, long ID)
        {
            // The number is taken before the insert runs, so a failed insert still consumes it.
            long seq = Interlocked.Increment(ref _seq);

            using (var cmd = new SQLiteCommand(AR.A(104642), _db))
            {
                // A null tag is stored as NULL and read back as null, so the returned list can
                // hold null entries.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11644), tag == null ? DBNull.Value : tag));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), ID));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5270), seq));

                return cmd.ExecuteNonQuery() > 0;
            }
        }

        /// <summary>
        /// Reads all tag records from the database attached to a given 
        /// revision.
        /// </summary>
        /// <param name="ID">ID of revision to query</param>
        /// <returns>list of tag records</returns>
        internal static List<string> Read(long ID)
        {
            var list = new List<string>();

            using (var cmd = new SQLiteCommand(AR.A(105088), _db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), ID));
                using (var rdr = cmd.ExecuteReader())
                {
                    // Each row gives exactly one list entry, in the order the query returns them.
                    while (rdr.Read())
                    {
                        string record = null;
                        record = rdr.IsDBNull(0) ? null : rdr.GetString(0);
                        rdr.GetInt64(1);

                        list.Add(record);
                    }
                }
            }

            return list;
        }
    }
}
