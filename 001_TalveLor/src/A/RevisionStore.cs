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
                // Attendees, Categories, Body and LocationDetails are each stored with a presence
                // flag. A null revision still writes a row of false flags and NULLs instead of
                // being skipped.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111113), revision != null && revision.Attendees != null));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111142), revision != null && revision.field1045 != null ? revision.field1045 : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111185), revision == null || revision.field1046 == null ? DBNull.Value : revision.field1046));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111232), revision == null || revision.EndTime == null ? DBNull.Value : revision.EndTime));
                // The flag is kept apart from the fields, so Read can tell an absent Body from one
                // whose fields are all null.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(46984), revision != null && revision.Body != null));
                // uint values fit in a 64-bit column and come back through GetInt64.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47003), revision != null && revision.Body != null && revision.Body.Type != null ? revision.Body.Type : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47022), revision != null && revision.Body != null && revision.Body.EstimatedDataSize != null ? revision.Body.EstimatedDataSize : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47067), revision != null && revision.Body != null && revision.Body.Truncated != null ? revision.Body.Truncated : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47096), revision == null || revision.Body == null || revision.Body.Data == null ? DBNull.Value : revision.Body.Data));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47115), revision != null && revision.Body != null && revision.Body.Part != null ? revision.Body.Part : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47134), revision == null || revision.Body == null || revision.Body.Preview == null ? DBNull.Value : revision.Body.Preview));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111257), revision == null || revision.Location == null ? DBNull.Value : revision.Location));
                // Only the presence of Categories goes into this row. Its entries are written after
                // the insert.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111286), revision != null && revision.Categories != null));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111319), revision != null && revision.Sensitivity != null ? revision.Sensitivity : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111354), revision != null && revision.BusyStatus != null ? revision.BusyStatus : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111387), revision != null && revision.AllDayEvent != null ? revision.AllDayEvent : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(84123), revision != null && revision.Reminder != null ? revision.Reminder : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111422), revision == null || revision.DtStamp == null ? DBNull.Value : revision.DtStamp));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111449), revision != null && revision.MeetingStatus != null ? revision.MeetingStatus : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111488), revision == null || revision.field1077 == null ? DBNull.Value : revision.field1077));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111541), revision != null && revision.field1078 != null ? revision.field1078 : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111578), revision == null || revision.StartTime == null ? DBNull.Value : revision.StartTime));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111609), revision == null || revision.Subject == null ? DBNull.Value : revision.Subject));
                // LocationDetails's fields get their own columns, but Read only rebuilds them when
                // this flag is true.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111636), revision != null && revision.LocationDetails != null));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111685), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4393 == null ? DBNull.Value : revision.LocationDetails.field4393));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111714), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4394 == null ? DBNull.Value : revision.LocationDetails.field4394));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111743), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4395 == null ? DBNull.Value : revision.LocationDetails.field4395));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111788), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4385 == null ? DBNull.Value : revision.LocationDetails.field4385));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111821), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4387 == null ? DBNull.Value : revision.LocationDetails.field4387));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111842), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4389 == null ? DBNull.Value : revision.LocationDetails.field4389));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111869), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4368 == null ? DBNull.Value : revision.LocationDetails.field4368));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111904), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4391 == null ? DBNull.Value : revision.LocationDetails.field4391));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111933), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4396 == null ? DBNull.Value : revision.LocationDetails.field4396));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111968), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4392 == null ? DBNull.Value : revision.LocationDetails.field4392));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111999), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4390 == null ? DBNull.Value : revision.LocationDetails.field4390));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(112032), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4388 == null ? DBNull.Value : revision.LocationDetails.field4388));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(112055), revision == null || revision.LocationDetails == null || revision.LocationDetails.field4386 == null ? DBNull.Value : revision.LocationDetails.field4386));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(112080), revision == null || revision.field4397 == null ? DBNull.Value : revision.field4397));
                // ID is the parent identifier that Read filters on. seq identifies the row itself.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), ID));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5270), seq));

                var count = cmd.ExecuteNonQuery();

                // Child records are written after the revision row and are keyed by seq, so Read
                // can find them through column 38.
                if (revision != null)
                {
                    // Besides its presence flag, Items is the only part of Attendees that is
                    // written. A null list writes nothing.
                    if (revision.Attendees != null)
                        if (revision.Attendees.Items != null)
                            foreach (var record in revision.Attendees.Items)
                                SummaryStore.Create(record, seq);

                    if (revision.Categories != null)
                        if (revision.Categories.Items != null)
                            foreach (var record in revision.Categories.Items)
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

                        // Only an empty TaggedItemList is rebuilt from the flag. Its Items list is
                        // filled below from the stored seq.
                        if (rdr.GetBoolean(0))
                            record.Attendees = new TaggedItemList();

                        record.field1045 = rdr.IsDBNull(1) ? null : (byte?)rdr.GetInt32(1);
                        record.field1046 = rdr.IsDBNull(2) ? null : rdr.GetString(2);
                        record.EndTime = rdr.IsDBNull(3) ? null : rdr.GetString(3);
                        // Body's columns are read only when the flag is set, so an absent Body stays
                        // null even if those columns hold values.
                        if (rdr.GetBoolean(4))
                        {
                            record.Body = new MessageBody();
                            // uint values are read as 64-bit integers and cast back to uint.
                            record.Body.Type = rdr.IsDBNull(5) ? null : (uint?)rdr.GetInt64(5);
                            record.Body.EstimatedDataSize = rdr.IsDBNull(6) ? null : (uint?)rdr.GetInt64(6);
                            // Stored as an integer, and any nonzero value reads back as true.
                            record.Body.Truncated = rdr.IsDBNull(7) ? null : (rdr.GetInt32(7) != 0);
                            record.Body.Data = rdr.IsDBNull(8) ? null : rdr.GetString(8);
                            record.Body.Part = rdr.IsDBNull(9) ? null : (uint?)rdr.GetInt64(9);
                            record.Body.Preview = rdr.IsDBNull(10) ? null : rdr.GetString(10);
                        }
                        record.Location = rdr.IsDBNull(11) ? null : rdr.GetString(11);
                        if (rdr.GetBoolean(12))
                            record.Categories = new CalendarCategories();

                        // Byte values are stored as integers and narrowed back to byte on read.
                        record.Sensitivity = rdr.IsDBNull(13) ? null : (byte?)rdr.GetInt32(13);
                        record.BusyStatus = rdr.IsDBNull(14) ? null : (byte?)rdr.GetInt32(14);
                        record.AllDayEvent = rdr.IsDBNull(15) ? null : (byte?)rdr.GetInt32(15);
                        record.Reminder = rdr.IsDBNull(16) ? null : (uint?)rdr.GetInt64(16);
                        record.DtStamp = rdr.IsDBNull(17) ? null : rdr.GetString(17);
                        record.MeetingStatus = rdr.IsDBNull(18) ? null : (byte?)rdr.GetInt32(18);
                        record.field1077 = rdr.IsDBNull(19) ? null : rdr.GetString(19);
                        record.field1078 = rdr.IsDBNull(20) ? null : (byte?)rdr.GetInt32(20);
                        record.StartTime = rdr.IsDBNull(21) ? null : rdr.GetString(21);
                        record.Subject = rdr.IsDBNull(22) ? null : rdr.GetString(22);
                        // LocationDetails is rebuilt only when its flag is true. Otherwise it stays
                        // null and columns 24 to 36 are not read.
                        if (rdr.GetBoolean(23))
                        {
                            record.LocationDetails = new SrsItemDetails();
                            record.LocationDetails.field4393 = rdr.IsDBNull(24) ? null : rdr.GetString(24);
                            record.LocationDetails.field4394 = rdr.IsDBNull(25) ? null : rdr.GetString(25);
                            record.LocationDetails.field4395 = rdr.IsDBNull(26) ? null : rdr.GetString(26);
                            record.LocationDetails.field4385 = rdr.IsDBNull(27) ? null : rdr.GetString(27);
                            record.LocationDetails.field4387 = rdr.IsDBNull(28) ? null : rdr.GetString(28);
                            record.LocationDetails.field4389 = rdr.IsDBNull(29) ? null : rdr.GetString(29);
                            record.LocationDetails.field4368 = rdr.IsDBNull(30) ? null : rdr.GetString(30);
                            record.LocationDetails.field4391 = rdr.IsDBNull(31) ? null : rdr.GetString(31);
                            record.LocationDetails.field4396 = rdr.IsDBNull(32) ? null : rdr.GetString(32);
                            record.LocationDetails.field4392 = rdr.IsDBNull(33) ? null : rdr.GetString(33);
                            record.LocationDetails.field4390 = rdr.IsDBNull(34) ? null : rdr.GetString(34);
                            record.LocationDetails.field4388 = rdr.IsDBNull(35) ? null : rdr.GetString(35);
                            record.LocationDetails.field4386 = rdr.IsDBNull(36) ? null : rdr.GetString(36);
                        }
                        record.field4397 = rdr.IsDBNull(37) ? null : rdr.GetString(37);
                        // This is the row's own sequence number, the same key Create passed when
                        // writing the attached records.
                        var seq = rdr.GetInt64(38);

                        if (record != null && record.Attendees != null)
                            record.Attendees.Items = SummaryStore.Read(seq);

                        if (record != null && record.Categories != null)
                            record.Categories.Items = TagStore.Read(seq);

                        list.Add(record);
                    }
                }
            }

            return list;
        }
    }
}
