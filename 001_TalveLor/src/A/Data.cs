/*
 * Stores and looks up folder entries in SQLite through one static connection, which Init sets and
 * also hands to SqliteDatabaseUtil. Init must run first, because it also seeds the entry-id
 * counter that AddFolder advances for each insert. Most methods hash the name, then bind the hash
 * with the name, folder id and modification time. Writers return a row count or flag. The four
 * list readers turn each row of a shared 38-column layout into a ManifestEntry holding a Folder,
 * then refill its Settings paths from SqliteDatabaseUtil by the id in the last column.
 * AddOrDeleteIfExtraFileExists does not write anything itself: it returns a callback, and the
 * write runs only when the caller invokes it, outside the dbIO bracket.
 */
using A;
using System;
using System.Data.SQLite;
using System.Collections.Generic;
using System.Threading;
using TalveLor.Common.DatabaseUtil;
using Libs.Common.Model.DirModel.Managed;


//  This contains routines that access the database

//  A NOTE ON CONCURRENCY
//  We use mutexes to put database accesses inside critical sections,
//  which should ensure that they are dealt with in the natural order
//  that they are issued.

namespace A
{
    /// <summary>
    /// All members share one static connection. Most methods bracket their database work between
    /// StartOrWait() and Done() on one member of dbIO, and each method uses a different member. A
    /// throw between the two calls leaves Done() unrun.
    /// </summary>
    static class Data
    {
        /// <summary>
        /// Set by Init and used by every command in this class. Until Init runs it is null, so Init
        /// has to be the first call into this class.
        /// </summary>
        static private SQLiteConnection Db = null;
        /// <summary>
        /// Holds the last entry id handed out. Init seeds it from the database, and AddFolder
        /// advances it with Interlocked.Increment. If Init finds no value, the counter stays at -1,
        /// so the first id given out is 0.
        /// </summary>
        static private long EntryIdForIgnoredScanEntry = -1;

        internal static void Init(SQLiteConnection db)
        {
            Db = db;

            // ExecuteScalar returns the first column of the first row, and that value becomes the
            // starting point of the id counter.
            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(11980), Db))  // read current max entry_id
            {
                var scalar = cmd.ExecuteScalar();
                // A DBNull result leaves the counter at -1; otherwise the value is parsed through
                // its string form. Example: a result of 41 sets the counter to 41, and the next
                // AddFolder call receives 42.
                EntryIdForIgnoredScanEntry = DBNull.Value.Equals(scalar) ? -1 : long.Parse(scalar.ToString());
            }

            // SqliteDatabaseUtil gets the same connection only after the counter has been read.
            // AddFolder and the readers below call into SqliteDatabaseUtil for the Settings paths.
            SqliteDatabaseUtil.SetConn(Db);
        }

        internal static int DeleteAllFolderEntries(DBIO dbIO, long idOfEnclFolder)
        {
            // Both delete methods bracket their work with contentBump, which none of the add, find
            // or read methods use.
            dbIO.contentBump.StartOrWait();

            int result;

            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(12077), Db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(265), idOfEnclFolder));
                // ExecuteNonQuery reports how many rows the statement changed, and that count is
                // returned unchanged. A result of 0 means no row matched the folder id.
                result = cmd.ExecuteNonQuery();
            }

            dbIO.contentBump.Done();

            return result;
        }

        internal static int DeleteIfExtraFileExists(DBIO dbIO, long idOfEnclFolder, long idOfEntry)
        {
            // Uses the same contentBump bracket as DeleteAllFolderEntries, so the two deletes
            // share one member of dbIO.
            dbIO.contentBump.StartOrWait();

            int result;

            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(12200), Db))
            {
                // Two ids are bound, each under its own key: the folder id and the entry id.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(265), idOfEnclFolder));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(448), idOfEntry));
                result = cmd.ExecuteNonQuery();  // returns # of rows actually deleted
            }

            dbIO.contentBump.Done();

            return result;
        }

        internal static bool AddIfEntryExists(DBIO dbIO, string name, long modTime, long idOfEnclFolder, string type)
        {
            // The bracket is contentFind. Both statements below run inside it: the lookup first,
            // then the change.
            dbIO.contentFind.StartOrWait();

            int rowsAffected;

            // As in AddOrDeleteIfExtraFileExists, the value bound under AR.A(811) is modTime as
            // given and the one under AR.A(870) is its negation: modTime 1000 sends 1000 and -1000.
            long negativeModTime = -modTime;
            // partialModTime is a plain copy of modTime. Its name only marks which parameter it
            // feeds.
            long partialModTime = modTime;

            // Name hash: for each UTF-16 code unit, the running int is multiplied by 31 and the
            // unit is added. For "ab": 0*31+97 = 97, then 97*31+98 = 3105. An empty name gives 0.
            // AddOrDeleteIfExtraFileExists, AddFolder, FindFolder and GetScannedFileInfo repeat
            // this loop and bind the result under the same key, AR.A(832). Changing one copy would
            // make it bind a different value from the others for the same name.
            int nameHash = 0;
            int nameLen = name.Length;
            for (int n = 0; n < nameLen; n++)
            {
                int c = name[n];
                nameHash = (nameHash * 31) + c;
            }

            // The first query only feeds the log. Its rows are read and printed, but nothing it
            // returns affects the later statement or the result.
            using (SQLiteCommand cmd2 = new SQLiteCommand(AR.A(463), Db))
            {
                cmd2.Parameters.Add(new SQLiteParameter(AR.A(811), partialModTime));
                cmd2.Parameters.Add(new SQLiteParameter(AR.A(832), nameHash));
                cmd2.Parameters.Add(new SQLiteParameter(AR.A(853), name));
                cmd2.Parameters.Add(new SQLiteParameter(AR.A(870), negativeModTime));
                cmd2.Parameters.Add(new SQLiteParameter(AR.A(448), idOfEnclFolder));
                cmd2.Parameters.Add(new SQLiteParameter(AR.A(891), type));
                using (SQLiteDataReader reader = cmd2.ExecuteReader())
                {
                    // Each row supplies two integers, from columns 0 and 1, kept as a pair only so
                    // they can be printed.
                    var names = new List<Tuple<long, long>>();
                    while (reader.Read())
                    {
                        var moreRecentModTime = reader.GetInt64(0);
                        var matchingEntryId = reader.GetInt64(1);
                        names.Add(Tuple.Create(moreRecentModTime, matchingEntryId));
                    }
                    // A count line is logged only when more than one row came back. The loop after
                    // it logs every row, so a single match still produces one line.
                    if (names.Count > 1)
                        Console.WriteLine(DateTime.Now.ToString() + AR.A(906) + GlobalModule.CurrentThreadId + AR.A(909) + names.Count.ToString() + AR.A(946) + idOfEnclFolder.ToString() + AR.A(981) + modTime.ToString() + AR.A(1000) + name);
                    for (int i = 0; i < names.Count; i++)
                    {
                        var n = names[i];
                        Console.WriteLine(DateTime.Now.ToString() + AR.A(906) + GlobalModule.CurrentThreadId + AR.A(1021) + n.Item1.ToString() + AR.A(906) + type + AR.A(906) + n.Item2.ToString() + AR.A(1054) + idOfEnclFolder.ToString() + AR.A(981) + modTime.ToString() + AR.A(1000) + name);
                    }
                }
            }

            // The change is sent with the same six keys and values as the lookup above. Its
            // affected-row count alone decides the result.
            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(12368), Db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(811), partialModTime));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(832), nameHash));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(853), name));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(870), negativeModTime));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(448), idOfEnclFolder));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(891), type));

                rowsAffected = cmd.ExecuteNonQuery();
            }

            dbIO.contentFind.Done();

            // The throw comes after dbIO.contentFind.Done(), so the bracket is already closed when
            // more than one row was changed. The result is true only when exactly one row was
            // affected.
            if (rowsAffected > 1)
                throw new Exception(AR.A(1403) + rowsAffected.ToString() + AR.A(946) + idOfEnclFolder.ToString() + AR.A(981) + modTime.ToString() + AR.A(1000) + name);

            return (rowsAffected != 0);
        }

        internal static Action AddOrDeleteIfExtraFileExists(DBIO dbIO, string name, long modTime, long idOfEnclFolder)
        {
            // Only the lookup runs between dbIO.contentAdd.StartOrWait() and
            // dbIO.contentAdd.Done(). The logging, the exception and the callback creation happen
            // after the bracket is released.
            dbIO.contentAdd.StartOrWait();

            int nameLen = name.Length;
            // The negation is kept in a local because it is bound for the lookup, printed in the
            // log and handed to the callback. Example: modTime 1000 gives -1000 here.
            long negativeModTime = -modTime;
            int nameHash = 0;
            for (int n = 0; n < nameLen; n++)
            {
                int c = name[n];
                nameHash = (nameHash * 31) + c;
            }

            //  Note use of List, since hash is not unique and there are sometimes hash collisions

            var ids = new List<Tuple<long, string, long>>();

            // The lookup binds five values and no type. Each row yields an id, a type string and a
            // third integer column, read in that order.
            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(1442), Db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(811), modTime));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(832), nameHash));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(853), name));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(870), negativeModTime));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(448), idOfEnclFolder));

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var id = reader.GetInt64(0);
                        var type = reader.GetString(1);
                        var partialModTime = reader.GetInt64(2);
                        ids.Add(Tuple.Create(id, type, partialModTime));
                    }
                }
            }

            dbIO.contentAdd.Done();

            // The log lines print negativeModTime rather than modTime, so a call with modTime 1000
            // shows -1000 in them.
            if (ids.Count > 1)
                Console.WriteLine(DateTime.Now.ToString() + AR.A(906) + GlobalModule.CurrentThreadId + AR.A(1768) + ids.Count.ToString() + AR.A(946) + idOfEnclFolder.ToString() + AR.A(981) + negativeModTime.ToString() + AR.A(1000) + name);
            for (int i = 0; i < ids.Count; i++)
            {
                Console.WriteLine(DateTime.Now.ToString() + AR.A(906) + GlobalModule.CurrentThreadId + AR.A(1803) + ids[i].Item1.ToString() + AR.A(906) + ids[i].Item2 + AR.A(906) + ids[i].Item3.ToString() + AR.A(1054) + idOfEnclFolder.ToString() + AR.A(981) + negativeModTime.ToString() + AR.A(1000) + name);
            }

            // As in AddIfEntryExists, this check runs after dbIO.contentAdd.Done(), so the bracket
            // is closed before the exception leaves.
            if (ids.Count > 1)
                throw new Exception(AR.A(1834) + ids.Count.ToString() + AR.A(946) + idOfEnclFolder.ToString() + AR.A(981) + negativeModTime.ToString() + AR.A(1000) + name);

            if (ids.Count != 0)  //  ids.Count == 1
            {
                // The delegate captures dbIO, name, nameHash, both times and the folder id. None
                // of these changes after this point, so a later invocation passes exactly this
                // call's values. With zero rows the method returns null instead, so the caller
                // must test for null before invoking.
                var callback = new Action(delegate { ExecuteAddOrDelete(dbIO, name, nameHash, negativeModTime, modTime, idOfEnclFolder); });
                return callback;
            }

            return null;
        }

        /// <summary>
        /// This makes no StartOrWait()/Done() calls of its own. It runs when the callback from
        /// AddOrDeleteIfExtraFileExists is invoked, which happens after dbIO.contentAdd.Done() in
        /// that method.
        /// </summary>
        internal static void ExecuteAddOrDelete(DBIO dbIO, string name, int nameHash, long negativeModTime, long modTime, long idOfEnclFolder)
        {
            // The five keys match the lookup in AddOrDeleteIfExtraFileExists, and the type is not
            // bound. The affected-row count from ExecuteNonQuery is discarded, so the caller
            // cannot tell whether a row changed. Nothing here waits on any member of dbIO.
            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(12700), Db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(811), modTime));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(832), nameHash));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(853), name));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(870), negativeModTime));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(448), idOfEnclFolder));
                cmd.ExecuteNonQuery();
            }
        }

        internal static bool AddFolder(DBIO dbIO, long idOfEnclFolder, long modTime, string nameOfFile, long idOfFile, string expectedType, Folder appData)
        {
            // contentInsert brackets the whole method, including the insert, the Settings path
            // inserts and the log line.
            dbIO.contentInsert.StartOrWait();

            int rowsAffected;

            // UTC ticks taken once at call time. The same value is bound as a parameter and
            // printed in the log line.
            long nowTicks = DateTime.UtcNow.Ticks;
            long partialModTime = modTime;
            // Interlocked.Increment gives each concurrent caller a distinct id even though the
            // other writers bracket their work with different members of dbIO. The id is used up
            // even when the insert below affects no rows, so stored ids can have gaps.
            long maxEntryId = System.Threading.Interlocked.Increment(ref EntryIdForIgnoredScanEntry);

            // Same hash loop as AddIfEntryExists, bound under AR.A(832) together with the name,
            // the same key the lookups use for their own hash of a name.
            int nameHash = 0;
            {
                int nameLen = nameOfFile.Length;
                for (int n = 0; n < nameLen; n++)
                {
                    int c = nameOfFile[n];
                    nameHash = (nameHash * 31) + c;
                }
            }

            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(12994), Db))
            {
                // With appData null, every optional column gets DBNull and the three presence flags
                // below get 0. The flags record whether Identity, Settings and Options exist. The
                // readers use columns 1, 8 and 13 to decide whether to build Identity, Settings and
                // TaskRecurrence, so a flag of 0 makes them ignore the columns of that group.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19344), appData == null || appData.OfficialPath == null ? DBNull.Value : appData.OfficialPath));
                // The Identity flag is 1 only when appData and its Identity both exist. Each of
                // the six Identity fields that follow is DBNull when it or its parent is missing.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19369), appData != null && appData.Identity != null ? 1 : 0));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19388), appData != null && appData.Identity != null && appData.Identity.Id != null ? appData.Identity.Id : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19407), appData != null && appData.Identity != null && appData.Identity.Revision != null ? appData.Identity.Revision : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19452), appData != null && appData.Identity != null && appData.Identity.IsEnabled != null ? appData.Identity.IsEnabled : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19481), appData != null && appData.Identity != null && appData.Identity.ComponentID != null ? appData.Identity.ComponentID : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19500), appData != null && appData.Identity != null && appData.Identity.Increment != null ? appData.Identity.Increment : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19519), appData != null && appData.Identity != null && appData.Identity.Comment != null ? appData.Identity.Comment : DBNull.Value));
                // Only the presence of Settings becomes a column. Its Paths are written to the path
                // store with maxEntryId, and the readers refill Paths from it with the id in column
                // 37.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19544), appData != null && appData.Settings != null ? 1 : 0));
                // Each remaining scalar field of the Folder is bound as its value, or as DBNull
                // when the field or appData is null.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19575), appData != null && appData.CompilePF != null ? appData.CompilePF : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19602), appData != null && appData.GenericPathType != null ? appData.GenericPathType : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19641), appData != null && appData.SyncToRDevUUID != null ? appData.SyncToRDevUUID : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19668), appData != null && appData.SharingStatus != null ? appData.SharingStatus : DBNull.Value));
                // The Options flag works like the Identity one: it is 1 only when Options exists.
                // The fourteen Options fields follow, each DBNull when absent.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19701), appData != null && appData.Options != null ? 1 : 0));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19734), appData != null && appData.Options != null && appData.Options.RecurrenceType != null ? appData.Options.RecurrenceType : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19775), appData != null && appData.Options != null && appData.Options.Start != null ? appData.Options.Start : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19818), appData != null && appData.Options != null && appData.Options.Until != null ? appData.Options.Until : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19861), appData != null && appData.Options != null && appData.Options.Occurrences != null ? appData.Options.Occurrences : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19916), appData != null && appData.Options != null && appData.Options.Interval != null ? appData.Options.Interval : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(19965), appData != null && appData.Options != null && appData.Options.DayOfWeek != null ? appData.Options.DayOfWeek : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20016), appData != null && appData.Options != null && appData.Options.DayOfMonth != null ? appData.Options.DayOfMonth : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20069), appData != null && appData.Options != null && appData.Options.WeekOfMonth != null ? appData.Options.WeekOfMonth : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20124), appData != null && appData.Options != null && appData.Options.MonthOfYear != null ? appData.Options.MonthOfYear : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20179), appData != null && appData.Options != null && appData.Options.Regenerate != null ? appData.Options.Regenerate : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20232), appData != null && appData.Options != null && appData.Options.DeadOccur != null ? appData.Options.DeadOccur : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20283), appData != null && appData.Options != null && appData.Options.CalendarType != null ? appData.Options.CalendarType : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20320), appData != null && appData.Options != null && appData.Options.IsLeapMonth != null ? appData.Options.IsLeapMonth : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20355), appData != null && appData.Options != null && appData.Options.FirstDayOfWeek != null ? appData.Options.FirstDayOfWeek : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20396), appData != null && appData.FSWatcherChangeTypes != null ? appData.FSWatcherChangeTypes : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20431), appData != null && appData.SyncToLocalPath != null ? appData.SyncToLocalPath : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20468), appData != null && appData.SyncStatus != null ? appData.SyncStatus : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20503), appData != null && appData.LoginUsername != null ? appData.LoginUsername : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20534), appData != null && appData.NewOfficialPath != null ? appData.NewOfficialPath : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(20567), appData != null && appData.ParentFolderPath != null ? appData.ParentFolderPath : DBNull.Value));
                // The last ten parameters come from the arguments and locals, not from appData, so
                // they are bound even when appData is null.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5186), idOfFile));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(265), idOfEnclFolder));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(448), partialModTime));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(832), nameHash));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(853), nameOfFile));    // name
                cmd.Parameters.Add(new SQLiteParameter(AR.A(891), expectedType));    //  type
                // Two constants are bound on every insert: false here and 1 two lines below.
                // Neither depends on the arguments.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5203), false));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5220), nowTicks));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5257), 1));
                // maxEntryId is the id taken from the counter above. The same value keys the
                // Settings paths written next.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5270), maxEntryId));

                // rowsAffected is kept only for the return value; no step before the return
                // depends on it.
                rowsAffected = cmd.ExecuteNonQuery();
            }
            
            // Paths are inserted one at a time, and only when appData, Settings and Paths all
            // exist. They are written whatever count the insert above reported.
            if (appData != null && appData.Settings != null && appData.Settings.Paths != null)
            {
                foreach (var dataBlock in appData.Settings.Paths)
                    SqliteDatabaseUtil.InsertDirPath(dataBlock, maxEntryId);
            }

            // The log line records the allocated id, the expected type, the ticks, the name and
            // the folder id.
            Console.WriteLine(DateTime.Now.ToString() + AR.A(906) + GlobalModule.CurrentThreadId + AR.A(5277) + maxEntryId.ToString() + AR.A(906) + expectedType + AR.A(906) + nowTicks.ToString() + AR.A(906) + nameOfFile + AR.A(5300) + idOfEnclFolder.ToString());
            // The log line is written before dbIO.contentInsert.Done(), so it stays inside the
            // bracket.
            dbIO.contentInsert.Done();

            // Returns true when the insert changed at least one row. The counter was advanced
            // either way.
            return rowsAffected > 0;
        }

        internal static long? FindFolder(DBIO dbIO, string nameOfFile, long idOfEnclFolder, long modTime, bool exists)
        {
            // This lookup holds contentFindBySourcePath, a member that no other method here uses.
            dbIO.contentFindBySourcePath.StartOrWait();

            long? result = null;
            string sql;

            int nameHash = 0;
            {
                int nameLen = nameOfFile.Length;
                for (int n = 0; n < nameLen; n++)
                {
                    int c = nameOfFile[n];
                    nameHash = (nameHash * 31) + c;
                }
            }

            // The flag only chooses between two SQL texts. Both are sent with the same four
            // parameters.
            if (exists)
            {
                sql = AR.A(20604);
            }
            else
            {
                sql = AR.A(21026);
            }

            using (SQLiteCommand cmd = new SQLiteCommand(sql, Db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(832), nameHash));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(853), nameOfFile));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(265), idOfEnclFolder));
                // modTime is bound under AR.A(6231), the same key GetScannedFileInfo uses for it.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(6231), modTime));

                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    // Only the first row is read and any further rows are ignored. With no row,
                    // the result stays null.
                    if (reader.Read())
                    {
                        result = reader.GetInt64(0);
                    }
                }
            }

            dbIO.contentFindBySourcePath.Done();

            return result;
        }

        //  NOTE:  the caller of this method is responsible for making the call in the proper circumstances!

        internal static List<ManifestEntry> GetExtraFileInfo(long idOfEnclFolder)
        {
            // The list comes back empty, not null, when no row matches.
            var result = new List<ManifestEntry>();

            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(21518), Db))
            {
                // The folder id is the only parameter bound.
                cmd.Parameters.Add(new SQLiteParameter(AR.A(5270), idOfEnclFolder));
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {

                        // A fresh Folder and ManifestEntry are built for each row, so no two
                        // entries share objects.
                        var appData = new Folder();
                        var ma = new ManifestEntry();
                        ma.appData = appData;

                        // The four readers share this column layout. Columns 0 to 33 fill Folder
                        // and its Identity and TaskRecurrence parts, and 34 to 37 fill
                        // ManifestEntry. A change to the column order in one query needs the same
                        // change in the other three and in AddFolder's parameters.
                        appData.OfficialPath = reader.IsDBNull(0) ? null : reader.GetString(0);
                        // Column 1 is read with GetBoolean and no null check. AddFolder writes 0
                        // or 1 there.
                        if (reader.GetBoolean(1))
                        {
                            appData.Identity = new Identity();
                            // Numeric columns are read as Int64 or Int32, then cast to uint for
                            // the wider fields and to byte for the small codes. A null column
                            // leaves the property null.
                            appData.Identity.Id = reader.IsDBNull(2) ? null : (uint)reader.GetInt64(2);
                            appData.Identity.Revision = reader.IsDBNull(3) ? null : (uint)reader.GetInt64(3);
                            // Any nonzero integer reads as true and 0 reads as false; a stored 2,
                            // for example, reads as true.
                            appData.Identity.IsEnabled = reader.IsDBNull(4) ? null : (0 != reader.GetInt32(4));
                            appData.Identity.ComponentID = reader.IsDBNull(5) ? null : reader.GetString(5);
                            appData.Identity.Increment = reader.IsDBNull(6) ? null : (uint)reader.GetInt64(6);
                            appData.Identity.Comment = reader.IsDBNull(7) ? null : reader.GetString(7);
                        }
                        // Only an empty Settings is created here. Its Paths are filled later, once
                        // the entry's id has been read from column 37.
                        if (reader.GetBoolean(8))
                        {
                            appData.Settings = new Settings();
                        }
                        appData.CompilePF = reader.IsDBNull(9) ? null : (byte)reader.GetInt32(9);
                        appData.GenericPathType = reader.IsDBNull(10) ? null : reader.GetString(10);
                        appData.SyncToRDevUUID = reader.IsDBNull(11) ? null : reader.GetString(11);
                        appData.SharingStatus = reader.IsDBNull(12) ? null : (byte)reader.GetInt32(12);
                        if (reader.GetBoolean(13))
                        {
                            appData.Options = new TaskRecurrence();
                            appData.Options.RecurrenceType = reader.IsDBNull(14) ? null : (byte)reader.GetInt32(14);
                            appData.Options.Start = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.Options.Until = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.Options.Occurrences = reader.IsDBNull(17) ? null : (uint)reader.GetInt64(17);
                            appData.Options.Interval = reader.IsDBNull(18) ? null : (uint)reader.GetInt64(18);
                            appData.Options.DayOfWeek = reader.IsDBNull(19) ? null : (byte)reader.GetInt32(19);
                            appData.Options.DayOfMonth = reader.IsDBNull(20) ? null : (byte)reader.GetInt32(20);
                            appData.Options.WeekOfMonth = reader.IsDBNull(21) ? null : (byte)reader.GetInt32(21);
                            appData.Options.MonthOfYear = reader.IsDBNull(22) ? null : (byte)reader.GetInt32(22);
                            appData.Options.Regenerate = reader.IsDBNull(23) ? null : (byte)reader.GetInt32(23);
                            appData.Options.DeadOccur = reader.IsDBNull(24) ? null : (byte)reader.GetInt32(24);
                            appData.Options.CalendarType = reader.IsDBNull(25) ? null : (byte)reader.GetInt32(25);
                            appData.Options.IsLeapMonth = reader.IsDBNull(26) ? null : (byte)reader.GetInt32(26);
                            appData.Options.FirstDayOfWeek = reader.IsDBNull(27) ? null : (byte)reader.GetInt32(27);
                        }
                        appData.FSWatcherChangeTypes = reader.IsDBNull(28) ? null : (byte)reader.GetInt32(28);
                        appData.SyncToLocalPath = reader.IsDBNull(29) ? null : reader.GetString(29);
                        appData.SyncStatus = reader.IsDBNull(30) ? null : (byte)reader.GetInt32(30);
                        appData.LoginUsername = reader.IsDBNull(31) ? null : reader.GetString(31);
                        appData.NewOfficialPath = reader.IsDBNull(32) ? null : reader.GetString(32);
                        appData.ParentFolderPath = reader.IsDBNull(33) ? null : reader.GetString(33);

                        // Columns 34 to 37 are read without IsDBNull checks, so the query must
                        // supply values there for every row. Column 35 is read as a string and
                        // column 37 as an integer.
                        ma.ModTime = reader.GetInt64(34);
                        ma.EntryId = reader.GetString(35);
                        ma.ActionIfKnown = reader.GetString(36);
                        // The id read here is stored on the entry and is also the key used to
                        // fetch the Settings paths below.
                        var n = reader.GetInt64(37);
                        ma.IdIfKnown = n;

                        if ((appData != null) && (appData.Settings != null))
                        {
                            // Paths is refilled only when column 8 marked Settings present, and it
                            // is keyed by the id from column 37.
                            appData.Settings.Paths = SqliteDatabaseUtil.GetDirpathsByCompilePF(n);
                        }

                        result.Add(ma);
                    }
                }
            }

            return result;
        }

        //  NOTE:  the caller of this method is responsible for making the call in the proper circumstances!
        //  NOTE:  this somewhat duplicates the above GetExtraFileInfo() method (but has different query)

        internal static List<ManifestEntry> GetScannedFileInfo(DBIO dbIO, string name, long idOfEnclFolder, long modTime)
        {
            // The bracket is contentActiveDirTreeBySource. It is held while the rows are read and
            // while each row's Settings paths are fetched.
            dbIO.contentActiveDirTreeBySource.StartOrWait();

            var result = new List<ManifestEntry>();
            // Hashed the same way as in AddFolder and the other lookups, so the same name gives
            // the same value.
            var nameLen = name.Length;
            int nameHash = 0;
            for (int n = 0; n < nameLen; n++)
            {
                int c = name[n];
                nameHash = (nameHash * 31) + c;
            }

            // Uses the same four keys as FindFolder: hash, name, folder id, and modTime under
            // AR.A(6231). Unlike FindFolder, every matching row is returned, not just the first.
            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(24384), Db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(832), nameHash));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(853), name));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(265), idOfEnclFolder));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(6231), modTime));
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // The row mapping matches GetExtraFileInfo: fresh objects per row, with
                        // flag columns 1, 8 and 13 deciding whether Identity, Settings and Options
                        // are built.
                        var appData = new Folder();
                        var ma = new ManifestEntry();
                        ma.appData = appData;

                        appData.OfficialPath = reader.IsDBNull(0) ? null : reader.GetString(0);
                        if (reader.GetBoolean(1))
                        {
                            appData.Identity = new Identity();
                            appData.Identity.Id = reader.IsDBNull(2) ? null : (uint)reader.GetInt64(2);
                            appData.Identity.Revision = reader.IsDBNull(3) ? null : (uint)reader.GetInt64(3);
                            appData.Identity.IsEnabled = reader.IsDBNull(4) ? null : (0 != reader.GetInt32(4));
                            appData.Identity.ComponentID = reader.IsDBNull(5) ? null : reader.GetString(5);
                            appData.Identity.Increment = reader.IsDBNull(6) ? null : (uint)reader.GetInt64(6);
                            appData.Identity.Comment = reader.IsDBNull(7) ? null : reader.GetString(7);
                        }
                        // As in the other readers, a set column 8 creates an empty Settings. Its
                        // Paths are filled below from column 37.
                        if (reader.GetBoolean(8))
                        {
                            appData.Settings = new Settings();
                        }
                        appData.CompilePF = reader.IsDBNull(9) ? null : (byte)reader.GetInt32(9);
                        appData.GenericPathType = reader.IsDBNull(10) ? null : reader.GetString(10);
                        appData.SyncToRDevUUID = reader.IsDBNull(11) ? null : reader.GetString(11);
                        appData.SharingStatus = reader.IsDBNull(12) ? null : (byte)reader.GetInt32(12);
                        if (reader.GetBoolean(13))
                        {
                            appData.Options = new TaskRecurrence();
                            appData.Options.RecurrenceType = reader.IsDBNull(14) ? null : (byte)reader.GetInt32(14);
                            appData.Options.Start = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.Options.Until = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.Options.Occurrences = reader.IsDBNull(17) ? null : (uint)reader.GetInt64(17);
                            appData.Options.Interval = reader.IsDBNull(18) ? null : (uint)reader.GetInt64(18);
                            appData.Options.DayOfWeek = reader.IsDBNull(19) ? null : (byte)reader.GetInt32(19);
                            appData.Options.DayOfMonth = reader.IsDBNull(20) ? null : (byte)reader.GetInt32(20);
                            appData.Options.WeekOfMonth = reader.IsDBNull(21) ? null : (byte)reader.GetInt32(21);
                            appData.Options.MonthOfYear = reader.IsDBNull(22) ? null : (byte)reader.GetInt32(22);
                            appData.Options.Regenerate = reader.IsDBNull(23) ? null : (byte)reader.GetInt32(23);
                            appData.Options.DeadOccur = reader.IsDBNull(24) ? null : (byte)reader.GetInt32(24);
                            appData.Options.CalendarType = reader.IsDBNull(25) ? null : (byte)reader.GetInt32(25);
                            appData.Options.IsLeapMonth = reader.IsDBNull(26) ? null : (byte)reader.GetInt32(26);
                            appData.Options.FirstDayOfWeek = reader.IsDBNull(27) ? null : (byte)reader.GetInt32(27);
                        }
                        appData.FSWatcherChangeTypes = reader.IsDBNull(28) ? null : (byte)reader.GetInt32(28);
                        appData.SyncToLocalPath = reader.IsDBNull(29) ? null : reader.GetString(29);
                        appData.SyncStatus = reader.IsDBNull(30) ? null : (byte)reader.GetInt32(30);
                        appData.LoginUsername = reader.IsDBNull(31) ? null : reader.GetString(31);
                        appData.NewOfficialPath = reader.IsDBNull(32) ? null : reader.GetString(32);
                        appData.ParentFolderPath = reader.IsDBNull(33) ? null : reader.GetString(33);

                        // Columns 34 to 37 again must have values in every row, since they are
                        // read without null checks.
                        ma.ModTime = reader.GetInt64(34);
                        ma.EntryId = reader.GetString(35);
                        ma.ActionIfKnown = reader.GetString(36);
                        var n = reader.GetInt64(37);
                        ma.IdIfKnown = n;

                        if ((appData != null) && (appData.Settings != null))
                        {
                            // One path lookup runs per row that has Settings, still inside the
                            // bracket and while the reader is open.
                            appData.Settings.Paths = SqliteDatabaseUtil.GetDirpathsByCompilePF(n);
                        }

                        result.Add(ma);
                    }
                }
            }

            // Done runs only after the reader and command are disposed, since both using blocks
            // close before this line.
            dbIO.contentActiveDirTreeBySource.Done();

            return result;
        }

        internal static List<ManifestEntry> GetScanEntriesByDateOfEnclFolder(DBIO dbIO, long idOfEnclFolder, long nameHash, string name)
        {
            // Bracketed with contentGetChangedContents.
            dbIO.contentGetChangedContents.StartOrWait();

            var result = new List<ManifestEntry>();

            // The hash is not computed here. The caller passes nameHash as a long, and it is bound
            // under AR.A(9886).
            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(27496), Db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(891), name));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(265), idOfEnclFolder));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(9886), nameHash));
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {

                        // Same per-row mapping as the other three readers: flag columns 1, 8 and
                        // 13 gate Identity, Settings and Options, and columns 34 to 37 fill the
                        // entry.
                        var appData = new Folder();
                        var ma = new ManifestEntry();
                        ma.appData = appData;

                        appData.OfficialPath = reader.IsDBNull(0) ? null : reader.GetString(0);
                        if (reader.GetBoolean(1))
                        {
                            appData.Identity = new Identity();
                            appData.Identity.Id = reader.IsDBNull(2) ? null : (uint)reader.GetInt64(2);
                            appData.Identity.Revision = reader.IsDBNull(3) ? null : (uint)reader.GetInt64(3);
                            appData.Identity.IsEnabled = reader.IsDBNull(4) ? null : (0 != reader.GetInt32(4));
                            appData.Identity.ComponentID = reader.IsDBNull(5) ? null : reader.GetString(5);
                            appData.Identity.Increment = reader.IsDBNull(6) ? null : (uint)reader.GetInt64(6);
                            appData.Identity.Comment = reader.IsDBNull(7) ? null : reader.GetString(7);
                        }
                        if (reader.GetBoolean(8))
                        {
                            appData.Settings = new Settings();
                        }
                        appData.CompilePF = reader.IsDBNull(9) ? null : (byte)reader.GetInt32(9);
                        appData.GenericPathType = reader.IsDBNull(10) ? null : reader.GetString(10);
                        appData.SyncToRDevUUID = reader.IsDBNull(11) ? null : reader.GetString(11);
                        appData.SharingStatus = reader.IsDBNull(12) ? null : (byte)reader.GetInt32(12);
                        if (reader.GetBoolean(13))
                        {
                            appData.Options = new TaskRecurrence();
                            appData.Options.RecurrenceType = reader.IsDBNull(14) ? null : (byte)reader.GetInt32(14);
                            appData.Options.Start = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.Options.Until = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.Options.Occurrences = reader.IsDBNull(17) ? null : (uint)reader.GetInt64(17);
                            appData.Options.Interval = reader.IsDBNull(18) ? null : (uint)reader.GetInt64(18);
                            appData.Options.DayOfWeek = reader.IsDBNull(19) ? null : (byte)reader.GetInt32(19);
                            appData.Options.DayOfMonth = reader.IsDBNull(20) ? null : (byte)reader.GetInt32(20);
                            appData.Options.WeekOfMonth = reader.IsDBNull(21) ? null : (byte)reader.GetInt32(21);
                            appData.Options.MonthOfYear = reader.IsDBNull(22) ? null : (byte)reader.GetInt32(22);
                            appData.Options.Regenerate = reader.IsDBNull(23) ? null : (byte)reader.GetInt32(23);
                            appData.Options.DeadOccur = reader.IsDBNull(24) ? null : (byte)reader.GetInt32(24);
                            appData.Options.CalendarType = reader.IsDBNull(25) ? null : (byte)reader.GetInt32(25);
                            appData.Options.IsLeapMonth = reader.IsDBNull(26) ? null : (byte)reader.GetInt32(26);
                            appData.Options.FirstDayOfWeek = reader.IsDBNull(27) ? null : (byte)reader.GetInt32(27);
                        }
                        appData.FSWatcherChangeTypes = reader.IsDBNull(28) ? null : (byte)reader.GetInt32(28);
                        appData.SyncToLocalPath = reader.IsDBNull(29) ? null : reader.GetString(29);
                        appData.SyncStatus = reader.IsDBNull(30) ? null : (byte)reader.GetInt32(30);
                        appData.LoginUsername = reader.IsDBNull(31) ? null : reader.GetString(31);
                        appData.NewOfficialPath = reader.IsDBNull(32) ? null : reader.GetString(32);
                        appData.ParentFolderPath = reader.IsDBNull(33) ? null : reader.GetString(33);

                        ma.ModTime = reader.GetInt64(34);
                        ma.EntryId = reader.GetString(35);
                        ma.ActionIfKnown = reader.GetString(36);
                        var n = reader.GetInt64(37);
                        // The id from column 37 becomes IdIfKnown and also keys the path lookup
                        // just below.
                        ma.IdIfKnown = n;

                        if ((appData != null) && (appData.Settings != null))
                        {
                            // Paths are fetched only for rows whose column 8 created a Settings. A
                            // row without Settings keeps null here.
                            appData.Settings.Paths = SqliteDatabaseUtil.GetDirpathsByCompilePF(n);
                        }

                        result.Add(ma);
                    }
                }
            }

            // Released after both using blocks close, so all rows and their paths have been read
            // while the bracket is held.
            dbIO.contentGetChangedContents.Done();

            return result;
        }

        internal static List<ManifestEntry> GetAllFilesInSubTreeWhoseExtraUpdatesExistDesc(DBIO dbIO, long idOfEnclFolder, long modTime)
        {
            // Bracketed with contentGetActiveByHash even though no hash is bound. The two
            // parameters are the folder id and modTime.
            dbIO.contentGetActiveByHash.StartOrWait();

            var result = new List<ManifestEntry>();

            // Rows are added in the order this query returns them, and each is mapped like the
            // rows in the other readers.
            using (SQLiteCommand cmd = new SQLiteCommand(AR.A(30552), Db))
            {
                cmd.Parameters.Add(new SQLiteParameter(AR.A(265), idOfEnclFolder));
                cmd.Parameters.Add(new SQLiteParameter(AR.A(448), modTime));
                using (SQLiteDataReader reader = cmd.ExecuteReader())
                {
                    while (reader.Read())
                    {

                        // Fresh objects are built per row, as in the other readers, so no two
                        // entries share a Folder.
                        var appData = new Folder();
                        var ma = new ManifestEntry();
                        ma.appData = appData;

                        appData.OfficialPath = reader.IsDBNull(0) ? null : reader.GetString(0);
                        if (reader.GetBoolean(1))
                        {
                            appData.Identity = new Identity();
                            appData.Identity.Id = reader.IsDBNull(2) ? null : (uint)reader.GetInt64(2);
                            appData.Identity.Revision = reader.IsDBNull(3) ? null : (uint)reader.GetInt64(3);
                            appData.Identity.IsEnabled = reader.IsDBNull(4) ? null : (0 != reader.GetInt32(4));
                            appData.Identity.ComponentID = reader.IsDBNull(5) ? null : reader.GetString(5);
                            appData.Identity.Increment = reader.IsDBNull(6) ? null : (uint)reader.GetInt64(6);
                            appData.Identity.Comment = reader.IsDBNull(7) ? null : reader.GetString(7);
                        }
                        if (reader.GetBoolean(8))
                        {
                            appData.Settings = new Settings();
                        }
                        appData.CompilePF = reader.IsDBNull(9) ? null : (byte)reader.GetInt32(9);
                        appData.GenericPathType = reader.IsDBNull(10) ? null : reader.GetString(10);
                        appData.SyncToRDevUUID = reader.IsDBNull(11) ? null : reader.GetString(11);
                        appData.SharingStatus = reader.IsDBNull(12) ? null : (byte)reader.GetInt32(12);
                        if (reader.GetBoolean(13))
                        {
                            appData.Options = new TaskRecurrence();
                            appData.Options.RecurrenceType = reader.IsDBNull(14) ? null : (byte)reader.GetInt32(14);
                            appData.Options.Start = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.Options.Until = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.Options.Occurrences = reader.IsDBNull(17) ? null : (uint)reader.GetInt64(17);
                            appData.Options.Interval = reader.IsDBNull(18) ? null : (uint)reader.GetInt64(18);
                            appData.Options.DayOfWeek = reader.IsDBNull(19) ? null : (byte)reader.GetInt32(19);
                            appData.Options.DayOfMonth = reader.IsDBNull(20) ? null : (byte)reader.GetInt32(20);
                            appData.Options.WeekOfMonth = reader.IsDBNull(21) ? null : (byte)reader.GetInt32(21);
                            appData.Options.MonthOfYear = reader.IsDBNull(22) ? null : (byte)reader.GetInt32(22);
                            appData.Options.Regenerate = reader.IsDBNull(23) ? null : (byte)reader.GetInt32(23);
                            appData.Options.DeadOccur = reader.IsDBNull(24) ? null : (byte)reader.GetInt32(24);
                            appData.Options.CalendarType = reader.IsDBNull(25) ? null : (byte)reader.GetInt32(25);
                            appData.Options.IsLeapMonth = reader.IsDBNull(26) ? null : (byte)reader.GetInt32(26);
                            appData.Options.FirstDayOfWeek = reader.IsDBNull(27) ? null : (byte)reader.GetInt32(27);
                        }
                        appData.FSWatcherChangeTypes = reader.IsDBNull(28) ? null : (byte)reader.GetInt32(28);
                        appData.SyncToLocalPath = reader.IsDBNull(29) ? null : reader.GetString(29);
                        appData.SyncStatus = reader.IsDBNull(30) ? null : (byte)reader.GetInt32(30);
                        appData.LoginUsername = reader.IsDBNull(31) ? null : reader.GetString(31);
                        appData.NewOfficialPath = reader.IsDBNull(32) ? null : reader.GetString(32);
                        appData.ParentFolderPath = reader.IsDBNull(33) ? null : reader.GetString(33);

                        // Columns 34 to 37 are read without null checks, as in the other three
                        // readers.
                        ma.ModTime = reader.GetInt64(34);
                        ma.EntryId = reader.GetString(35);
                        ma.ActionIfKnown = reader.GetString(36);
                        var n = reader.GetInt64(37);
                        ma.IdIfKnown = n;

                        if ((appData != null) && (appData.Settings != null))
                        {
                            // Paths are refilled by the id from column 37, only for rows whose
                            // column 8 marked Settings present.
                            appData.Settings.Paths = SqliteDatabaseUtil.GetDirpathsByCompilePF(n);
                        }

                        result.Add(ma);
                    }
                }
            }

            // Done follows the disposal of the reader, so every row and its paths are read before
            // the bracket is released.
            dbIO.contentGetActiveByHash.Done();

            // The returned list may be empty but is not null, since it is created before the query
            // runs.
            return result;
        }
    }
}
