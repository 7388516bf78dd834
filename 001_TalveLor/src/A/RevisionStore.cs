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
        internal static bool Create(GB revision, long ID)
        {
            // The number is reserved before the insert. It is both this row's own number and the
            // key that child records are attached to. ID is not that key.
            long seq = Interlocked.Increment(ref _seq);

            using (var cmd = new SQLiteCommand(AR.A(105495), _db))
            {
                // df, dj, di and dr are each stored with a presence flag. A null revision still
                // writes a row of false flags and NULLs instead of being skipped.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111113), revision != null && revision.df != null));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111142), revision != null && revision.dg != null ? (object)revision.dg : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111185), revision == null || revision.dh == null ? DBNull.Value : (object)revision.dh));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111232), revision == null || revision.C == null ? DBNull.Value : (object)revision.C));
                // The flag is kept apart from the fields, so Read can tell an absent di from one
                // whose fields are all null.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(46984), revision != null && revision.di != null));
                // uint values fit in a 64-bit column and come back through GetInt64.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47003), revision != null && revision.di != null && revision.di.cq != null ? (object)revision.di.cq : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47022), revision != null && revision.di != null && revision.di.C != null ? (object)revision.di.C : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47067), revision != null && revision.di != null && revision.di.cr != null ? (object)revision.di.cr : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47096), revision == null || revision.di == null || revision.di.cs == null ? DBNull.Value : (object)revision.di.cs));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47115), revision != null && revision.di != null && revision.di.D != null ? (object)revision.di.D : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(47134), revision == null || revision.di == null || revision.di.ct == null ? DBNull.Value : (object)revision.di.ct));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111257), revision == null || revision.D == null ? DBNull.Value : (object)revision.D));
                // Only the presence of dj goes into this row. Its entries are written after the
                // insert.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111286), revision != null && revision.dj != null));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111319), revision != null && revision.dk != null ? (object)revision.dk : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111354), revision != null && revision.dl != null ? (object)revision.dl : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111387), revision != null && revision.E != null ? (object)revision.E : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(84123), revision != null && revision.dm != null ? (object)revision.dm : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111422), revision == null || revision.dn == null ? DBNull.Value : (object)revision.dn));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111449), revision != null && revision.F != null ? (object)revision.F : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111488), revision == null || revision.dp == null ? DBNull.Value : (object)revision.dp));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111541), revision != null && revision.G != null ? (object)revision.G : (object)DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111578), revision == null || revision.dq == null ? DBNull.Value : (object)revision.dq));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111609), revision == null || revision.H == null ? DBNull.Value : (object)revision.H));
                // dr's fields get their own columns, but Read only rebuilds them when this flag is
                // true.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111636), revision != null && revision.dr != null));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111685), revision == null || revision.dr == null || revision.dr.ds == null ? DBNull.Value : (object)revision.dr.ds));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111714), revision == null || revision.dr == null || revision.dr.C == null ? DBNull.Value : (object)revision.dr.C));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111743), revision == null || revision.dr == null || revision.dr.D == null ? DBNull.Value : (object)revision.dr.D));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111788), revision == null || revision.dr == null || revision.dr.E == null ? DBNull.Value : (object)revision.dr.E));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111821), revision == null || revision.dr == null || revision.dr.F == null ? DBNull.Value : (object)revision.dr.F));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111842), revision == null || revision.dr == null || revision.dr.G == null ? DBNull.Value : (object)revision.dr.G));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111869), revision == null || revision.dr == null || revision.dr.H == null ? DBNull.Value : (object)revision.dr.H));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111904), revision == null || revision.dr == null || revision.dr.I == null ? DBNull.Value : (object)revision.dr.I));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111933), revision == null || revision.dr == null || revision.dr.J == null ? DBNull.Value : (object)revision.dr.J));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111968), revision == null || revision.dr == null || revision.dr.K == null ? DBNull.Value : (object)revision.dr.K));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(111999), revision == null || revision.dr == null || revision.dr.L == null ? DBNull.Value : (object)revision.dr.L));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(112032), revision == null || revision.dr == null || revision.dr.M == null ? DBNull.Value : (object)revision.dr.M));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(112055), revision == null || revision.dr == null || revision.dr.N == null ? DBNull.Value : (object)revision.dr.N));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(112080), revision == null || revision.I == null ? DBNull.Value : (object)revision.I));
                // ID is the parent identifier that Read filters on. seq identifies the row itself.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), ID));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5270), seq));

                var count = cmd.ExecuteNonQuery();

                // Child records are written after the revision row and are keyed by seq, so Read
                // can find them through column 38.
                if (revision != null)
                {
                    // Besides its presence flag, cu is the only part of df that is written. A null
                    // list writes nothing.
                    if (revision.df != null)
                        if (revision.df.cu != null)
                            foreach (var record in revision.df.cu)
                                SummaryStore.Create(record, seq);

                    if (revision.dj != null)
                        if (revision.dj.cy != null)
                            foreach (var record in revision.dj.cy)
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
        internal static List<GB> Read(long ID)
        {
            var list = new List<GB>();

            // Indices 0 to 38 below must stay in step with the column order of the select query.
            using (var cmd = new SQLiteCommand(AR.A(112113), _db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), ID));
                using (var rdr = cmd.ExecuteReader())
                {
                    while (rdr.Read())
                    {
                        var record = new GB();

                        // Only an empty AB is rebuilt from the flag. Its cu list is filled below
                        // from the stored seq.
                        if (rdr.GetBoolean(0))
                            record.df = new AB();

                        record.dg = rdr.IsDBNull(1) ? null : (byte?)rdr.GetInt32(1);
                        record.dh = rdr.IsDBNull(2) ? null : rdr.GetString(2);
                        record.C = rdr.IsDBNull(3) ? null : rdr.GetString(3);
                        // di's columns are read only when the flag is set, so an absent di stays
                        // null even if those columns hold values.
                        if (rdr.GetBoolean(4))
                        {
                            record.di = new Z();
                            // uint values are read as 64-bit integers and cast back to uint.
                            record.di.cq = rdr.IsDBNull(5) ? null : (uint?)rdr.GetInt64(5);
                            record.di.C = rdr.IsDBNull(6) ? null : (uint?)rdr.GetInt64(6);
                            // Stored as an integer, and any nonzero value reads back as true.
                            record.di.cr = rdr.IsDBNull(7) ? null : (bool?)(rdr.GetInt32(7) != 0);
                            record.di.cs = rdr.IsDBNull(8) ? null : rdr.GetString(8);
                            record.di.D = rdr.IsDBNull(9) ? null : (uint?)rdr.GetInt64(9);
                            record.di.ct = rdr.IsDBNull(10) ? null : rdr.GetString(10);
                        }
                        record.D = rdr.IsDBNull(11) ? null : rdr.GetString(11);
                        if (rdr.GetBoolean(12))
                            record.dj = new CB();

                        // Byte values are stored as integers and narrowed back to byte on read.
                        record.dk = rdr.IsDBNull(13) ? null : (byte?)rdr.GetInt32(13);
                        record.dl = rdr.IsDBNull(14) ? null : (byte?)rdr.GetInt32(14);
                        record.E = rdr.IsDBNull(15) ? null : (byte?)rdr.GetInt32(15);
                        record.dm = rdr.IsDBNull(16) ? null : (uint?)rdr.GetInt64(16);
                        record.dn = rdr.IsDBNull(17) ? null : rdr.GetString(17);
                        record.F = rdr.IsDBNull(18) ? null : (byte?)rdr.GetInt32(18);
                        record.dp = rdr.IsDBNull(19) ? null : rdr.GetString(19);
                        record.G = rdr.IsDBNull(20) ? null : (byte?)rdr.GetInt32(20);
                        record.dq = rdr.IsDBNull(21) ? null : rdr.GetString(21);
                        record.H = rdr.IsDBNull(22) ? null : rdr.GetString(22);
                        // dr is rebuilt only when its flag is true. Otherwise it stays null and
                        // columns 24 to 36 are not read.
                        if (rdr.GetBoolean(23))
                        {
                            record.dr = new HB();
                            record.dr.ds = rdr.IsDBNull(24) ? null : rdr.GetString(24);
                            record.dr.C = rdr.IsDBNull(25) ? null : rdr.GetString(25);
                            record.dr.D = rdr.IsDBNull(26) ? null : rdr.GetString(26);
                            record.dr.E = rdr.IsDBNull(27) ? null : rdr.GetString(27);
                            record.dr.F = rdr.IsDBNull(28) ? null : rdr.GetString(28);
                            record.dr.G = rdr.IsDBNull(29) ? null : rdr.GetString(29);
                            record.dr.H = rdr.IsDBNull(30) ? null : rdr.GetString(30);
                            record.dr.I = rdr.IsDBNull(31) ? null : rdr.GetString(31);
                            record.dr.J = rdr.IsDBNull(32) ? null : rdr.GetString(32);
                            record.dr.K = rdr.IsDBNull(33) ? null : rdr.GetString(33);
                            record.dr.L = rdr.IsDBNull(34) ? null : rdr.GetString(34);
                            record.dr.M = rdr.IsDBNull(35) ? null : rdr.GetString(35);
                            record.dr.N = rdr.IsDBNull(36) ? null : rdr.GetString(36);
                        }
                        record.I = rdr.IsDBNull(37) ? null : rdr.GetString(37);
                        // This is the row's own sequence number, the same key Create passed when
                        // writing the attached records.
                        var seq = rdr.GetInt64(38);

                        if (record != null && record.df != null)
                            record.df.cu = SummaryStore.Read(seq);

                        if (record != null && record.dj != null)
                            record.dj.cy = TagStore.Read(seq);

                        list.Add(record);
                    }
                }
            }

            return list;
        }
    }
}
