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
    /// Stores and reads revision records in the database.
    /// </summary>
    internal static class RevisionStore
    {
        /// <summary>
        /// Init must run before Create or Read, since both use this connection.
        /// </summary>
        private static SQLiteConnection _db = null;
        private static long _seq = -1;

        /// <summary>
        /// Initializes this store and the stores of its attached records.
        /// </summary>
        /// <param name="db">database connection</param>
        internal static void Init(SQLiteConnection db)
        {
            _db = db;

            using (var cmd = new SQLiteCommand(AR.A(105398), _db))
            {
                var obj = cmd.ExecuteScalar();
                // DBNull from an empty table leaves -1, so the first revision gets 0. A stored
                // highest value of 7 makes the next one 8.
                _seq = DBNull.Value.Equals(obj) ? -1 : Int64.Parse(obj.ToString());
            }

            // These receive the same connection, after this store's counter is loaded.
            SummaryStore.Init(_db);
            TagStore.Init(_db);
        }

        /// <summary>
        /// Creates a revision record in the database.
        /// </summary>
        /// <param name="revision">revision to create</param>
        /// <param name="ID">ID to which to attach the revision</param>
        /// <returns>true if record created successfully, false otherwise</returns>
        internal static bool Create(SrsItem revision, long ID)
        {
            // The number is reserved before the insert. It is both this row's own number and the
            // key that child records are attached to. ID is not that key.
            long seq = Interlocked.Increment(ref _seq);

            using (var cmd = new SQLiteCommand(AR.A(105495), _db))
            {
                // field1031, field1038, field4362 and field4384 are each stored with a presence flag. A null revision still
                // writes a row of false flags and NULLs instead of being skipped.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111113), revision != null && revision.field1031 != null));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111142), revision != null && revision.field1045 != null ? (object)revision.field1045 : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111185), revision == null || revision.field1046 == null ? DBNull.Value : (object)revision.field1046));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111232), revision == null || revision.field1042 == null ? DBNull.Value : (object)revision.field1042));
                // The flag is kept apart from the fields, so Read can tell an absent field4362 from one
                // whose fields are all null.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(46984), revision != null && revision.field4362 != null));
                // uint values fit in a 64-bit column and come back through GetInt64.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47003), revision != null && revision.field4362 != null && revision.field4362.Type != null ? (object)revision.field4362.Type : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47022), revision != null && revision.field4362 != null && revision.field4362.EstimatedDataSize != null ? (object)revision.field4362.EstimatedDataSize : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47067), revision != null && revision.field4362 != null && revision.field4362.Truncated != null ? (object)revision.field4362.Truncated : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47096), revision == null || revision.field4362 == null || revision.field4362.Data == null ? DBNull.Value : (object)revision.field4362.Data));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47115), revision != null && revision.field4362 != null && revision.field4362.Part != null ? (object)revision.field4362.Part : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47134), revision == null || revision.field4362 == null || revision.field4362.Preview == null ? DBNull.Value : (object)revision.field4362.Preview));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111257), revision == null || revision.field1047 == null ? DBNull.Value : (object)revision.field1047));
                // Only the presence of field1038 goes into this row. Its entries are written after the
                // insert.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111286), revision != null && revision.field1038 != null));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111319), revision != null && revision.field1061 != null ? (object)revision.field1061 : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111354), revision != null && revision.field1037 != null ? (object)revision.field1037 : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111387), revision != null && revision.field1030 != null ? (object)revision.field1030 : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(84123), revision != null && revision.field1060 != null ? (object)revision.field1060 : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111422), revision == null || revision.field1041 == null ? DBNull.Value : (object)revision.field1041));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111449), revision != null && revision.field1048 != null ? (object)revision.field1048 : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111488), revision == null || revision.field1077 == null ? DBNull.Value : (object)revision.field1077));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111541), revision != null && revision.field1078 != null ? (object)revision.field1078 : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111578), revision == null || revision.field1063 == null ? DBNull.Value : (object)revision.field1063));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111609), revision == null || revision.field1062 == null ? DBNull.Value : (object)revision.field1062));
                // field4384's fields get their own columns, but Read only rebuilds them when this flag is
                // true.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111636), revision != null && revision.field4384 != null));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111685), revision == null || revision.field4384 == null || revision.field4384.field4393 == null ? DBNull.Value : (object)revision.field4384.field4393));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111714), revision == null || revision.field4384 == null || revision.field4384.field4394 == null ? DBNull.Value : (object)revision.field4384.field4394));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111743), revision == null || revision.field4384 == null || revision.field4384.field4395 == null ? DBNull.Value : (object)revision.field4384.field4395));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111788), revision == null || revision.field4384 == null || revision.field4384.field4385 == null ? DBNull.Value : (object)revision.field4384.field4385));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111821), revision == null || revision.field4384 == null || revision.field4384.field4387 == null ? DBNull.Value : (object)revision.field4384.field4387));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111842), revision == null || revision.field4384 == null || revision.field4384.field4389 == null ? DBNull.Value : (object)revision.field4384.field4389));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111869), revision == null || revision.field4384 == null || revision.field4384.field4368 == null ? DBNull.Value : (object)revision.field4384.field4368));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111904), revision == null || revision.field4384 == null || revision.field4384.field4391 == null ? DBNull.Value : (object)revision.field4384.field4391));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111933), revision == null || revision.field4384 == null || revision.field4384.field4396 == null ? DBNull.Value : (object)revision.field4384.field4396));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111968), revision == null || revision.field4384 == null || revision.field4384.field4392 == null ? DBNull.Value : (object)revision.field4384.field4392));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111999), revision == null || revision.field4384 == null || revision.field4384.field4390 == null ? DBNull.Value : (object)revision.field4384.field4390));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(112032), revision == null || revision.field4384 == null || revision.field4384.field4388 == null ? DBNull.Value : (object)revision.field4384.field4388));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(112055), revision == null || revision.field4384 == null || revision.field4384.field4386 == null ? DBNull.Value : (object)revision.field4384.field4386));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(112080), revision == null || revision.field4397 == null ? DBNull.Value : (object)revision.field4397));
                // ID is the parent identifier that Read filters on. seq identifies the row itself.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), ID));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5270), seq));

                var count = cmd.ExecuteNonQuery();

                // Child records are written after the revision row and are keyed by seq, so Read
                // can find them through column 38.
                if (revision != null)
                {
                    // Besides its presence flag, Items is the only part of field1031 that is written. A null
                    // list writes nothing.
                    if (revision.field1031 != null)
                        if (revision.field1031.Items != null)
                            foreach (var record in revision.field1031.Items)
                                SummaryStore.Create(record, seq);

                    if (revision.field1038 != null)
                        if (revision.field1038.Items != null)
                            foreach (var record in revision.field1038.Items)
                                TagStore.Create(record, seq);
                }

                // The result reports only the revision row. Child inserts do not affect it.
                return count > 0;
            }
        }

        /// <summary>
        /// Reads all revision records from the database attached to a given ID.
        /// </summary>
        /// <param name="ID">ID to query</param>
        /// <returns>list of revision records</returns>
        internal static List<SrsItem> Read(long ID)
        {
            var list = new List<SrsItem>();

            // Indices 0 to 38 below must stay in step with the column order of the select query.
            using (var cmd = new SQLiteCommand(AR.A(112113), _db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), ID));
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var record = new SrsItem();

                        // Only an empty TaggedItemList is rebuilt from the flag. Its Items list is filled below
                        // from the stored seq.
                        if (rdr.GetBoolean(0))
                            record.field1031 = new TaggedItemList();

                        record.field1045 = rdr.IsDBNull(1) ? null : (byte?)rdr.GetInt32(1);
                        record.field1046 = rdr.IsDBNull(2) ? null : rdr.GetString(2);
                        record.field1042 = rdr.IsDBNull(3) ? null : rdr.GetString(3);
                        // field4362's columns are read only when the flag is set, so an absent field4362 stays
                        // null even if those columns hold values.
                        if (rdr.GetBoolean(4))
                        {
                            record.field4362 = new MessageBody();
                            // uint values are read as 64-bit integers and cast back to uint.
                            record.field4362.Type = rdr.IsDBNull(5) ? null : (uint?)rdr.GetInt64(5);
                            record.field4362.EstimatedDataSize = rdr.IsDBNull(6) ? null : (uint?)rdr.GetInt64(6);
                            // Stored as an integer, and any nonzero value reads back as true.
                            record.field4362.Truncated = rdr.IsDBNull(7) ? null : (bool?)(rdr.GetInt32(7) != 0);
                            record.field4362.Data = rdr.IsDBNull(8) ? null : rdr.GetString(8);
                            record.field4362.Part = rdr.IsDBNull(9) ? null : (uint?)rdr.GetInt64(9);
                            record.field4362.Preview = rdr.IsDBNull(10) ? null : rdr.GetString(10);
                        }
                        record.field1047 = rdr.IsDBNull(11) ? null : rdr.GetString(11);
                        if (rdr.GetBoolean(12))
                            record.field1038 = new CalendarCategories();

                        // Byte values are stored as integers and narrowed back to byte on read.
                        record.field1061 = rdr.IsDBNull(13) ? null : (byte?)rdr.GetInt32(13);
                        record.field1037 = rdr.IsDBNull(14) ? null : (byte?)rdr.GetInt32(14);
                        record.field1030 = rdr.IsDBNull(15) ? null : (byte?)rdr.GetInt32(15);
                        record.field1060 = rdr.IsDBNull(16) ? null : (uint?)rdr.GetInt64(16);
                        record.field1041 = rdr.IsDBNull(17) ? null : rdr.GetString(17);
                        record.field1048 = rdr.IsDBNull(18) ? null : (byte?)rdr.GetInt32(18);
                        record.field1077 = rdr.IsDBNull(19) ? null : rdr.GetString(19);
                        record.field1078 = rdr.IsDBNull(20) ? null : (byte?)rdr.GetInt32(20);
                        record.field1063 = rdr.IsDBNull(21) ? null : rdr.GetString(21);
                        record.field1062 = rdr.IsDBNull(22) ? null : rdr.GetString(22);
                        // field4384 is rebuilt only when its flag is true. Otherwise it stays null and
                        // columns 24 to 36 are not read.
                        if (rdr.GetBoolean(23))
                        {
                            record.field4384 = new SrsItemDetails();
                            record.field4384.field4393 = rdr.IsDBNull(24) ? null : rdr.GetString(24);
                            record.field4384.field4394 = rdr.IsDBNull(25) ? null : rdr.GetString(25);
                            record.field4384.field4395 = rdr.IsDBNull(26) ? null : rdr.GetString(26);
                            record.field4384.field4385 = rdr.IsDBNull(27) ? null : rdr.GetString(27);
                            record.field4384.field4387 = rdr.IsDBNull(28) ? null : rdr.GetString(28);
                            record.field4384.field4389 = rdr.IsDBNull(29) ? null : rdr.GetString(29);
                            record.field4384.field4368 = rdr.IsDBNull(30) ? null : rdr.GetString(30);
                            record.field4384.field4391 = rdr.IsDBNull(31) ? null : rdr.GetString(31);
                            record.field4384.field4396 = rdr.IsDBNull(32) ? null : rdr.GetString(32);
                            record.field4384.field4392 = rdr.IsDBNull(33) ? null : rdr.GetString(33);
                            record.field4384.field4390 = rdr.IsDBNull(34) ? null : rdr.GetString(34);
                            record.field4384.field4388 = rdr.IsDBNull(35) ? null : rdr.GetString(35);
                            record.field4384.field4386 = rdr.IsDBNull(36) ? null : rdr.GetString(36);
                        }
                        record.field4397 = rdr.IsDBNull(37) ? null : rdr.GetString(37);
                        // This is the row's own sequence number, the same key Create passed when
                        // writing the attached records.
                        var seq = rdr.GetInt64(38);

                        if (record != null && record.field1031 != null)
                            record.field1031.Items = SummaryStore.Read(seq);

                        if (record != null && record.field1038 != null)
                            record.field1038.Items = TagStore.Read(seq);

                        list.Add(record);
                    }
                }
            }

            return list;
        }
    }
}
