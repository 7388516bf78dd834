using System;
using System.Collections.Generic;
using System.Text;
using System.Data.SQLite;
using TalveLor;
using TalveLor.Common.DatabaseUtil;

namespace A
{
    /// <summary>
    /// Static store over the DirSync table. Every member shares one connection and one id counter.
    /// A must run once before any other method, because the connection field stays null until then
    /// and every command below runs on it.
    /// </summary>
    static class V
    {
        /// <summary>
        /// Assigned only by A. All commands in this class run on it.
        /// </summary>
        static SQLiteConnection connection = null;
        /// <summary>
        /// Last DirId handed out. A seeds it and only H advances it afterwards, through
        /// Interlocked.Increment, so two concurrent calls to H never draw the same value.
        /// </summary>
        static long lastDirId = -1;

        /// <summary>
        /// Binds the store to an open connection and seeds the id counter. The field is assigned
        /// first because the count query below runs on it.
        /// </summary>
        static internal void A(SQLiteConnection dbConnection)
        {
            connection = dbConnection;
            // The counter starts at the largest DirId, so ids stay unique after deletes. With a
            // largest DirId of 5, the first call to H draws 6.
            using (var cmd = new SQLiteCommand("SELECT MAX(DirId) FROM DirSync", connection))
            {
                var result = cmd.ExecuteScalar();
                // The DBNull branch leaves the counter at -1, so the first id drawn would then be
                // 0.
                lastDirId = DBNull.Value.Equals(result) ? -1 : long.Parse(result.ToString());
            }

            // The list stores are started only after the counter is seeded, and they receive the same
            // connection.
            NoteAuthorData.Connect(connection);
            SqliteDatabaseUtil.SetConn(connection);
        }

        /// <summary>
        /// Deletes every row whose ModTime equals modTime, in any directory and for any object, and
        /// returns how many went. A result of 0 means nothing matched and is not treated as an
        /// error.
        /// </summary>
        static internal int C(XK context, long modTime)
        {
            context.anu.C();

            int result;
            using (var cmd = new SQLiteCommand("DELETE FROM DirSync     WHERE ModTime = @ModTime", connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("@ModTime", modTime));
                result = cmd.ExecuteNonQuery();
            }

            context.anu.D();
            return result;
        }

        /// <summary>
        /// Moves every row stamped with modTime to newModTime and returns the count. Rows that
        /// already carry newModTime merge with the moved ones, and ModTime can no longer tell the
        /// two groups apart. Passing the same value twice rewrites the rows unchanged but still
        /// counts them.
        /// </summary>
        static internal int D(XK context, long modTime, long newModTime)
        {
            context.anu.C();

            int result;
            using (var cmd = new SQLiteCommand("UPDATE DirSync SET ModTime = @NewModTime WHERE ModTime = @ModTime", connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("@ModTime", modTime));
                cmd.Parameters.Add(new SQLiteParameter("@NewModTime", newModTime));
                result = cmd.ExecuteNonQuery();
            }

            context.anu.D();

            return result;
        }

        /// <summary>
        /// Removes the row for objectName in dir at modTime. It matches by name, not by object id.
        /// Returns true when exactly one row went and false when none matched. It throws when more
        /// than one was deleted.
        /// </summary>
        static internal bool E(XK context, string dir, long modTime, long objectId, string objectName)
        {
            context.H.C();

            // Rows can hold a ModTime either as given or negated, because F and G search for the
            // negated form and restore it. This method matches only the value as given.
            long positiveModTime = modTime;
            long negatedModTime = -modTime;

            // Directory hash h = 31 * h + c over the UTF-16 code units of dir. For "ab": 97 * 31 +
            // 98 = 3105. An empty string gives 0. In the default unchecked context the product
            // wraps on overflow instead of throwing. Every method here must compute it the same
            // way, since stored rows are found by DirHash.
            int dirHash = 0;
            for ( int length = dir.Length, index = 0; index < length; ++index )
            {
                int character = dir[index];
                dirHash = 31 * dirHash + character;
            }

            // DirHash narrows the search, and Dir = @Dir settles collisions, since two different
            // paths can share a hash.
            using ( var cmdSelect = new SQLiteCommand("SELECT DirId, ObjectId FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND ModTime = @ModTime AND ObjectName = @ObjectName", connection))
            {
                cmdSelect.Parameters.Add(new SQLiteParameter("@NewModTime", negatedModTime));
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmdSelect.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ModTime", positiveModTime));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ObjectName", objectName));

                // The matches are read and logged before the delete, so a duplicate shows up in
                // the log even though the delete removes all copies.
                using (var reader = cmdSelect.ExecuteReader())
                {
                    // Buffered first so the count line can be written ahead of the per-row lines.
                    List<Tuple<long, long>> rows = new List<Tuple<long,long>>();

                    while (reader.Read())
                    {
                        long rowDirId = reader.GetInt64(0);
                        long rowObjectId = reader.GetInt64(1);

                        rows.Add( Tuple.Create(rowDirId, rowObjectId) );
                    }

                    // The count line appears only when the match is ambiguous. A single match is
                    // still logged by the loop below, without it.
                    if ( rows.Count > 1 )
                    {
                        // Log layout: local time, thread id, a tag, then the values. The tags
                        // LongB here, MoveA and MoveB in F and InsertA in H mark which method
                        // wrote the line.
                        Console.WriteLine(DateTime.Now.ToString() + "   " + GI.CurrentThreadId + "   " + "LongB   " + rows.Count.ToString() + "   " + objectId.ToString() + "   " + positiveModTime.ToString() + "   " + "  " + dir);
                    }

                    for (int rowIndex = 0; rowIndex < rows.Count; ++rowIndex)
                    {
                        Console.WriteLine(DateTime.Now.ToString() + "   " + GI.CurrentThreadId + "   " + "LongB   " + rows[rowIndex].Item1.ToString()  +  "   " + objectName + "   " + rows[rowIndex].Item2.ToString() +  "   " +   objectId.ToString() + "   " + positiveModTime.ToString() + "   " + "  " + dir);
                    }
                }
            }

            int deleted;
            // Same WHERE clause as the SELECT above, so the delete takes the rows that were just
            // logged.
            using (var cmd = new SQLiteCommand("DELETE FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND ModTime = @ModTime AND ObjectName = @ObjectName", connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("@NewModTime", negatedModTime));
                cmd.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmd.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmd.Parameters.Add(new SQLiteParameter("@ModTime", positiveModTime));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectName", objectName));
                
                // The affected-row count decides both the exception and the return value below.
                deleted = cmd.ExecuteNonQuery();
            }

            // context.H is closed before the possible throw, so an ambiguous delete does not leave
            // it open.
            context.H.D();

            // The exception is raised after the DELETE has already run. Nothing in this method
            // restores the removed rows.
            if (deleted > 1)
            {
                throw new Exception("LongBB   " + deleted.ToString()  +  "   " + objectId.ToString() + "   " + positiveModTime.ToString() + "   " + "  " + dir);
            }

            // Because of the throw above, only 0 or 1 reach this point.
            return deleted != 0;
        }

        /// <summary>
        /// Looks for the row of objectId in dir that carries the negated modTime. Returns null when
        /// there is none and throws when there is more than one. Otherwise it returns an Action
        /// that, when invoked, has G turn that ModTime back into the positive value. Nothing is
        /// written until the Action runs.
        /// </summary>
        static internal Action F(XK context, string dir, long modTime, long objectId)
        {
            context.I.C();

            // Example: a modTime of 1200 searches for ModTime -1200, and the Action later stores
            // 1200.
            long negatedModTime = -modTime;

            long newModTime = modTime;

            // Same hash as in the other methods. The returned Action captures it, so G keys on the
            // exact value used by this search.
            int dirHash = 0;
            {
                int length = dir.Length;
                for ( int index = 0 ; index < length; ++index )
                {
                    int character = dir[index];
                    dirHash = 31 * dirHash + character;
                }
            }

            // Buffered so that context.I can be closed before any logging or throwing.
            List<Tuple<long, string, long>> matches = new List<Tuple<long, string, long>>();

            // Matches by object id rather than by name, unlike E.
            using (var cmdSelect = new SQLiteCommand("SELECT DirId, ObjectName, ObjectId FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND ModTime = @ModTime AND ObjectId = @ObjectId", connection))
            {
                cmdSelect.Parameters.Add(new SQLiteParameter("@NewModTime", newModTime));
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmdSelect.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ModTime", negatedModTime));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));

                using (var reader = cmdSelect.ExecuteReader())
                {
                    while ( reader.Read() )
                    {
                        long rowDirId = reader.GetInt64(0);
                        string rowObjectName = reader.GetString(1);
                        long rowObjectId = reader.GetInt64(2);

                        matches.Add( Tuple.Create(rowDirId, rowObjectName, rowObjectId) );
                    }
                }
            }

            // context.I is closed right after the read, before the logging and the possible throw.
            // The returned Action therefore runs outside it.
            context.I.D();

            if ( matches.Count > 1)
            {
                Console.WriteLine(DateTime.Now.ToString() + "   " + GI.CurrentThreadId + "   " + "MoveA   " + matches.Count.ToString() + "   " + objectId.ToString() + "   " + negatedModTime.ToString() + "   " + "  " + dir);
            }

            // Every match is logged with its DirId, name and object id, even a single one.
            for (int matchIndex = 0; matchIndex < matches.Count; ++matchIndex)
            {
                Console.WriteLine(DateTime.Now.ToString() + "   " + GI.CurrentThreadId + "   " + "MoveB   " + matches[matchIndex].Item1.ToString() + "   " + matches[matchIndex].Item2 + "   " + matches[matchIndex].Item3.ToString() + "   " + objectId.ToString() + "   " + negatedModTime.ToString() + "   " + "  " + dir);
            }

            // More than one negated row for the same object is refused outright. No Action is
            // returned, so nothing is changed.
            if (matches.Count > 1 )
            {
                throw new Exception("MoveC   " + matches.Count.ToString() + "   " + objectId.ToString() + "   " + negatedModTime.ToString() + "   " + "  " + dir);
            }

            // The lambda captures this call's locals. None of them change after this point, so the
            // Action applies exactly the keys and times seen by the search.
            return matches.Count > 0 ? new Action(() => V.G(context, dir, dirHash, negatedModTime, newModTime, objectId)) : (Action) null;
        }

        /// <summary>
        /// Applies the change found by F. The WHERE clause uses the same keys F searched on: hash,
        /// dir, negated time and object id. The returned row count is ignored, so if the row
        /// vanished since F ran, the update does nothing and reports nothing.
        /// </summary>
        static internal void G(XK context, string dir, int dirHash, long modTime, long newModTime, long objectId)
        {
            using (var cmd = new SQLiteCommand("UPDATE DirSync SET Dir = @NewDir, DirHash = @NewDirHash, ModTime = @NewModTime WHERE DirHash = @DirHash AND Dir = @Dir AND ModTime = @ModTime AND ObjectId = @ObjectId", connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("@NewModTime", newModTime));
                cmd.Parameters.Add(new SQLiteParameter("@NewDir", dir));
                cmd.Parameters.Add(new SQLiteParameter("@NewDirHash", dirHash));
                cmd.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmd.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmd.Parameters.Add(new SQLiteParameter("@ModTime", modTime));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));

                cmd.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Inserts one DirSync row for the object and its metadata. It then writes the be and bf
        /// string lists into the list stores under the new id. Returns true when the row was inserted. A
        /// null appData writes DBNull to every metadata column and false to each presence flag.
        /// </summary>
        static internal bool H(XK context, long dirId, long objectId, string dir, long modTime, string objectName, Q appData)
        {
            context.ant.C();

            int modifierTime = 1;

            // UTC ticks in 100-nanosecond units, written out with the insert log line below.
            long ticks = DateTime.UtcNow.Ticks;

            int dirHash = 0;
            for ( int length = dir.Length, index = 0; index < length; ++index )
            {
                int character = dir[index];
                dirHash = 31 * dirHash + character;
            }

            // Drawn before the INSERT so the same id can key the list rows written after it. An
            // id drawn for an insert that fails is not handed out again.
            long newDirId = System.Threading.Interlocked.Increment(ref lastDirId);

            using (var cmd = new SQLiteCommand("INSERT INTO DirSync (DirId, ObjectId, Dir, DirHash, ObjectName, ModTime, DisplayName, Status, HexHash, VersionName, Size, ContentType, SpecificHexHash, ImageHeight, ImageWidth, HasFakeJoinLuid, VendorFingerprint, ObjectUniqueImmutableTag, ObjectUniqueTag, SectionName, HasAppData, CreationTime, LastModified, LastModifierDisplayName, LastModifierEMailAddress, FileMetadataVersion, AppDataDisplayName, AppDataFileName, AppDataContentType, AppDataFileSize, ExtendedAttributesContentType, ExtendedAttributesInteropVersion, ExtendedAttributesContentPrimaryCategory, ExtendedAttributesContentCategories, ExtendedAttributesHasUniqueShortcutId, ExtendedAttributesRequiresNewUniqueShortcutId, ExtendedAttributesDocumentServer, ExtendedAttributesTargetFileExtension, ExtendedAttributesContentFilterName, ExtendedAttributesContentAttributes, ExtendedAttributesTargetMajorVersion, ExtendedAttributesForExchange, ExtendedAttributesCreationTime, ExtendedAttributesLastModificationTime, ExtendedAttributesLastModifierCompany, ExtendedAttributesLastModifierPersonalName, ExtendedAttributesLastModifierMailingAddress, ExtendedAttributesLastModifierLanguageTag, ExtendedAttributesLastModifierEMailAddress, ExtendedAttributesLastModifierWin32Sid, ExtendedAttributesLastModifierComputerName, ExtendedAttributesLastModifierUserName, ExtendedAttributesCreatorCompany, ExtendedAttributesCreatorPersonalName, ExtendedAttributesCreatorMailingAddress, ExtendedAttributesCreatorLanguageTag, ExtendedAttributesCreatorEMailAddress, ExtendedAttributesCreatorWin32Sid, ExtendedAttributesCreatorComputerName, ExtendedAttributesCreatorUserName, ExtendedAttributesCreatorLocalApplicationId, ExtendedAttributeIsDeleted, ModTimeNewText, ModifierTimeNewText, VersionNumberNew, ContentLengthNew, HydrationNew, RecycleBinItemLocationNew, RecycleBinItemOnlyUploadFromFileUriPartNew, RecycleBinItemTotalParentsPathComponentCountNew, LastSameParentPathComponentCountNew, NotMarkedNew, PinnedNew, MarkedForManualUploadNew, ExtendedAttributeContentBasedName, ModTimeNew, ModifierTimeNew, NotNullNew ) " +
                                                             " VALUES             (@DirId, @ObjectId, @Dir, @DirHash, @ObjectName, @ModTime, @DisplayName, @Status, @HexHash, @VersionName, @Size, @ContentType, @SpecificHexHash, @ImageHeight, @ImageWidth, @HasFakeJoinLuid, @VendorFingerprint, @ObjectUniqueImmutableTag, @ObjectUniqueTag, @SectionName, @HasAppData, @CreationTime, @LastModified, @LastModifierDisplayName, @LastModifierEMailAddress, @FileMetadataVersion, @AppDataDisplayName, @AppDataFileName, @AppDataContentType, @AppDataFileSize, @ExtendedAttributesContentType, @ExtendedAttributesInteropVersion, @ExtendedAttributesContentPrimaryCategory, @ExtendedAttributesContentCategories, @ExtendedAttributesHasUniqueShortcutId, @ExtendedAttributesRequiresNewUniqueShortcutId, @ExtendedAttributesDocumentServer, @ExtendedAttributesTargetFileExtension, @ExtendedAttributesContentFilterName, @ExtendedAttributesContentAttributes, @ExtendedAttributesTargetMajorVersion, @ExtendedAttributesForExchange, @ExtendedAttributesCreationTime, @ExtendedAttributesLastModificationTime, @ExtendedAttributesLastModifierCompany, @ExtendedAttributesLastModifierPersonalName, @ExtendedAttributesLastModifierMailingAddress, @ExtendedAttributesLastModifierLanguageTag, @ExtendedAttributesLastModifierEMailAddress, @ExtendedAttributesLastModifierWin32Sid, @ExtendedAttributesLastModifierComputerName, @ExtendedAttributesLastModifierUserName, @ExtendedAttributesCreatorCompany, @ExtendedAttributesCreatorPersonalName, @ExtendedAttributesCreatorMailingAddress, @ExtendedAttributesCreatorLanguageTag, @ExtendedAttributesCreatorEMailAddress, @ExtendedAttributesCreatorWin32Sid, @ExtendedAttributesCreatorComputerName, @ExtendedAttributesCreatorUserName, @ExtendedAttributesCreatorLocalApplicationId, @ExtendedAttributeIsDeleted, @ModTimeNewText, @ModifierTimeNewText, @VersionNumberNew, @ContentLengthNew, @HydrationNew, @RecycleBinItemLocationNew, @RecycleBinItemOnlyUploadFromFileUriPartNew, @RecycleBinItemTotalParentsPathComponentCountNew, @LastSameParentPathComponentCountNew, @NotMarkedNew, @PinnedNew, @MarkedForManualUploadNew, @ExtendedAttributeContentBasedName, @ModTimeNew, @ModifierTimeNew, @NotNullNew) ", connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("@DisplayName", appData != null && appData.bc != null ? appData.bc : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@Status",      appData != null && appData.bd != null ? appData.bd : (object) DBNull.Value));
                // For be, bf and bg only their existence is written here, as a boolean. The lists
                // of be and bf go to the list stores below, and the members of bg get their own
                // columns.
                cmd.Parameters.Add(new SQLiteParameter("@HexHash",     appData != null && appData.be != null));
                cmd.Parameters.Add(new SQLiteParameter("@VersionName", appData != null && appData.bf != null));
                cmd.Parameters.Add(new SQLiteParameter("@Size",        appData != null && appData.bg != null));
                // A member of bg is written only when bg itself is present. Otherwise the column
                // gets DBNull.
                cmd.Parameters.Add(new SQLiteParameter("@ContentType", appData != null && appData.bg != null && appData.bg.br != null ? appData.bg.br : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@SpecificHexHash", appData != null && appData.bg != null && appData.bg.C != null ? appData.bg.C : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ImageHeight", appData != null && appData.bg != null && appData.bg.bs != null ? appData.bg.bs : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ImageWidth",  appData != null && appData.bg != null && appData.bg.bt != null ? appData.bg.bt : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@HasFakeJoinLuid", appData != null && appData.bg != null && appData.bg.D != null ? appData.bg.D : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@VendorFingerprint", appData != null && appData.bg != null && appData.bg.bu != null ? appData.bg.bu : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectUniqueImmutableTag", appData != null && appData.D != null ? appData.D : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectUniqueTag", appData != null && appData.E != null ? appData.E : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@SectionName", appData != null && appData.F != null ? appData.F : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@HasAppData", appData != null && appData.G != null ? appData.G : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@CreationTime", appData != null && appData.H != null ? appData.H : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@LastModified", appData != null && appData.I != null ? appData.I : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@LastModifierDisplayName", appData != null && appData.J != null ? appData.J : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@LastModifierEMailAddress", appData != null && appData.K != null ? appData.K : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@FileMetadataVersion", appData != null && appData.L != null ? appData.L : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@AppDataDisplayName", appData != null && appData.M != null ? appData.M : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@AppDataFileName", appData != null && appData.N != null ? appData.N : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@AppDataContentType", appData != null && appData.O != null ? appData.O : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@AppDataFileSize", appData != null && appData.P != null ? appData.P : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentType", appData != null && appData.bh != null ? appData.bh : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesInteropVersion", appData != null && appData.R != null ? appData.R : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentPrimaryCategory", appData != null && appData.S != null ? appData.S : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentCategories", appData != null && appData.T != null ? appData.T : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesHasUniqueShortcutId", appData != null && appData.U != null ? appData.U : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesRequiresNewUniqueShortcutId", appData != null && appData.V != null ? appData.V : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesDocumentServer", appData != null && appData.W != null ? appData.W : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesTargetFileExtension", appData != null && appData.X != null ? appData.X : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentFilterName", appData != null && appData.Y != null ? appData.Y : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentAttributes", appData != null && appData.Z != null ? appData.Z : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesTargetMajorVersion", appData != null && appData.AB != null ? appData.AB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesForExchange", appData != null && appData.BB != null ? appData.BB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreationTime", appData != null && appData.CB != null ? appData.CB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModificationTime", appData != null && appData.EB != null ? appData.EB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierCompany", appData != null && appData.FB != null ? appData.FB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierPersonalName", appData != null && appData.GB != null ? appData.GB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierMailingAddress", appData != null && appData.HB != null ? appData.HB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierLanguageTag", appData != null && appData.IB != null ? appData.IB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierEMailAddress", appData != null && appData.JB != null ? appData.JB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierWin32Sid", appData != null && appData.KB != null ? appData.KB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierComputerName", appData != null && appData.LB != null ? appData.LB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierUserName", appData != null && appData.MB != null ? appData.MB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorCompany", appData != null && appData.NB != null ? appData.NB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorPersonalName", appData != null && appData.OB != null ? appData.OB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorMailingAddress", appData != null && appData.PB != null ? appData.PB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorLanguageTag", appData != null && appData.QB != null ? appData.QB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorEMailAddress", appData != null && appData.RB != null ? appData.RB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorWin32Sid", appData != null && appData.SB != null ? appData.SB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorComputerName", appData != null && appData.TB != null ? appData.TB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorUserName", appData != null && appData.UB != null ? appData.UB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorLocalApplicationId", appData != null && appData.VB != null ? appData.VB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributeIsDeleted", appData != null && appData.WB != null ? appData.WB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ModTimeNewText", appData != null && appData.XB != null ? appData.XB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ModifierTimeNewText", appData != null && appData.YB != null ? appData.YB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@VersionNumberNew", appData != null && appData.ZB != null ? appData.ZB : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ContentLengthNew", appData != null && appData.AC != null ? appData.AC : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@HydrationNew", appData != null && appData.BC != null ? appData.BC : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@RecycleBinItemLocationNew", appData != null && appData.DC != null ? appData.DC : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@RecycleBinItemOnlyUploadFromFileUriPartNew", appData != null && appData.EC != null ? appData.EC : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@RecycleBinItemTotalParentsPathComponentCountNew", appData != null && appData.FC != null ? appData.FC : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@LastSameParentPathComponentCountNew", appData != null && appData.GC != null ? appData.GC : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@NotMarkedNew", appData != null && appData.HC != null ? appData.HC : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@PinnedNew", appData != null && appData.IC != null ? appData.IC : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@MarkedForManualUploadNew", appData != null && appData.JC != null ? appData.JC : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributeContentBasedName", appData != null && appData.bi != null ? appData.bi : (object) DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ModTime", modTime));
                cmd.Parameters.Add(new SQLiteParameter("@DirId", dirId));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));
                cmd.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmd.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectName", objectName));
                cmd.Parameters.Add(new SQLiteParameter("@NotNullNew", false));
                cmd.Parameters.Add(new SQLiteParameter("@ModTimeNew", ticks));
                cmd.Parameters.Add(new SQLiteParameter("@ModifierTimeNew", modifierTime));

                cmd.Parameters.Add(new SQLiteParameter("@DirId", newDirId));

                // Runs before the list writes, so the list stores only ever receive the id of a row that
                // was inserted without throwing.
                int inserted = cmd.ExecuteNonQuery();

                // One call per string, each keyed by newDirId. Duplicates are passed on as they
                // are. A null or empty list writes nothing.
                if ( appData != null && appData.be != null && appData.be.bp != null)
                {
                    foreach (string item in appData.be.bp)
                    {
                        NoteAuthorData.Insert(item, newDirId);
                    }
                }

                if (appData != null && appData.bf != null && appData.bf.bq != null)
                {
                    foreach (string item in appData.bf.bq)
                    {
                        SqliteDatabaseUtil.InsertDirPath(item, newDirId);
                    }
                }

                // Logs both the freshly drawn id and the dirId passed in.
                Console.WriteLine(DateTime.Now.ToString() + "   " + GI.CurrentThreadId + "   " + "InsertA   " + newDirId.ToString() + "   " +       objectName + "   " +     ticks.ToString() + "   " + dir + "   " +      dirId.ToString());

                context.ant.D();

                // ExecuteNonQuery counts the inserted row, so a normal insert returns true.
                return inserted > 0;
            }
        }

        /// <summary>
        /// Returns the ObjectId of a row in dir with the given DirId whose ModTime equals modTime,
        /// or differs from it when notEqual is set. Returns null when no row matches. With several
        /// matches only the first row read is returned, and without ORDER BY the choice among them
        /// is not fixed.
        /// </summary>
        static internal long? I(XK context, string dir, long dirId, long modTime, bool notEqual)
        {
            context.anv.C();

            long? objectId = null;

            string query;

            int dirHash = 0;
            for ( int length = dir.Length, index = 0; index < length; ++index )
            {
                int character = dir[index];
                dirHash = 31 * dirHash + character;
            }

            // Only the comparison operator changes. Both queries bind the same four parameters.
            if ( notEqual )
            {
                query = "SELECT ObjectId FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND DirId = @DirId AND ModTime != @ModTime";
            }
            else
            {
                query = "SELECT ObjectId FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND DirId = @DirId AND ModTime = @ModTime";
            }

            using (var cmds = new SQLiteCommand(query, connection))
            {
                cmds.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmds.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmds.Parameters.Add(new SQLiteParameter("@DirId", dirId));
                cmds.Parameters.Add(new SQLiteParameter("@ModTime", modTime));

                using (var readers = cmds.ExecuteReader())
                {
                    // A single Read: any further matching rows are left unread.
                    if ( readers.Read() )
                    {
                        objectId = readers.GetInt64(0);
                    }
                }
            }

            context.anv.D();

            return objectId;
        }

        /// <summary>
        /// Loads every row whose ModTimeNew equals modTimeNew into MN entries. Returns an empty
        /// list when none match. Unlike the other readers, it takes no context and opens no
        /// bracket.
        /// </summary>
        static internal List<MN> J(long modTimeNew)
        {
            List<MN> entries = new List<MN>();

            using (var cmdSelect = new SQLiteCommand("SELECT DisplayName, Status, HexHash, VersionName, Size, ContentType, SpecificHexHash, ImageHeight, ImageWidth, HasFakeJoinLuid, VendorFingerprint, ObjectUniqueImmutableTag, ObjectUniqueTag, SectionName, HasAppData, CreationTime, LastModified, LastModifierDisplayName, LastModifierEMailAddress, FileMetadataVersion, AppDataDisplayName, AppDataFileName, AppDataContentType, AppDataFileSize, ExtendedAttributesContentType, ExtendedAttributesInteropVersion, ExtendedAttributesContentPrimaryCategory, ExtendedAttributesContentCategories, ExtendedAttributesHasUniqueShortcutId, ExtendedAttributesRequiresNewUniqueShortcutId, ExtendedAttributesDocumentServer, ExtendedAttributesTargetFileExtension, ExtendedAttributesContentFilterName, ExtendedAttributesContentAttributes, ExtendedAttributesTargetMajorVersion, ExtendedAttributesForExchange, ExtendedAttributesCreationTime, ExtendedAttributesLastModificationTime, ExtendedAttributesLastModifierCompany, ExtendedAttributesLastModifierPersonalName, ExtendedAttributesLastModifierMailingAddress, ExtendedAttributesLastModifierLanguageTag, ExtendedAttributesLastModifierEMailAddress, ExtendedAttributesLastModifierWin32Sid, ExtendedAttributesLastModifierComputerName, ExtendedAttributesLastModifierUserName, ExtendedAttributesCreatorCompany, ExtendedAttributesCreatorPersonalName, ExtendedAttributesCreatorMailingAddress, ExtendedAttributesCreatorLanguageTag, ExtendedAttributesCreatorEMailAddress, ExtendedAttributesCreatorWin32Sid, ExtendedAttributesCreatorComputerName, ExtendedAttributesCreatorUserName, ExtendedAttributesCreatorLocalApplicationId, ExtendedAttributeIsDeleted, ModTimeNewText, ModifierTimeNewText, VersionNumberNew, ContentLengthNew, HydrationNew, RecycleBinItemLocationNew, RecycleBinItemOnlyUploadFromFileUriPartNew, RecycleBinItemTotalParentsPathComponentCountNew, LastSameParentPathComponentCountNew, NotMarkedNew, PinnedNew, MarkedForManualUploadNew, ExtendedAttributeContentBasedName, ModTime, EntryId, ActionIfKnown, DirId FROM DirSync WHERE ModTimeNew = @ModTimeNew", connection))
            {
                cmdSelect.Parameters.Add(new SQLiteParameter("@ModTimeNew", modTimeNew));

                using (var reader = cmdSelect.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        {

                            // A fresh Q per row, so entries never share metadata objects.
                            Q appData = new Q();

                            MN entry = new MN();
                            entry.appData = appData;

                            appData.bc = reader.IsDBNull(0) ? null : reader.GetString(0);
                            appData.bd = reader.IsDBNull(1) ? null : reader.GetString(1);

                            // be, bf and bg are created only when their flag column is true. A
                            // false flag leaves them null.
                            if ( reader.GetBoolean(2) )
                            {
                                appData.be = new R();
                            }

                            if ( reader.GetBoolean(3) )
                            {
                                appData.bf = new S();
                            }

                            if ( reader.GetBoolean(4) )
                            {
                                appData.bg = new T();

                                // The members of bg are read only inside this branch and stay
                                // unset when bg is absent.
                                appData.bg.br = !reader.IsDBNull(5) ? (uint?) reader.GetInt64(5) : null;
                                appData.bg.C = !reader.IsDBNull(6) ? (uint?) reader.GetInt64(6) : null;
                                appData.bg.bs = !reader.IsDBNull(7) ? (bool?) (reader.GetInt32(7) != 0) : null;
                                appData.bg.bt = !reader.IsDBNull(8) ? reader.GetString(8) : null;
                                appData.bg.D = !reader.IsDBNull(9) ? (uint?) reader.GetInt64(9) : null;
                                appData.bg.bu = !reader.IsDBNull(10) ? reader.GetString(10) : null;
                            }

                            appData.D = reader.IsDBNull(11) ? null : reader.GetString(11);
                            appData.E = reader.IsDBNull(12) ? null : reader.GetString(12);
                            appData.F = reader.IsDBNull(13) ? null : reader.GetString(13);
                            appData.G = reader.IsDBNull(14) ? null : reader.GetString(14);
                            appData.H = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.I = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.J = reader.IsDBNull(17) ? null : reader.GetString(17);
                            appData.K = reader.IsDBNull(18) ? null : reader.GetString(18);
                            appData.L = reader.IsDBNull(19) ? null : reader.GetString(19);
                            appData.M = reader.IsDBNull(20) ? null : reader.GetString(20);
                            appData.N = reader.IsDBNull(21) ? null : reader.GetString(21);
                            appData.O = reader.IsDBNull(22) ? null : reader.GetString(22);
                            appData.P = reader.IsDBNull(23) ? null : reader.GetString(23);
                            appData.bh = reader.IsDBNull(24) ? null : reader.GetString(24);
                            appData.R = reader.IsDBNull(25) ? null : reader.GetString(25);
                            appData.S = reader.IsDBNull(26) ? null : reader.GetString(26);
                            appData.T = reader.IsDBNull(27) ? null : reader.GetString(27);
                            appData.U = reader.IsDBNull(28) ? null : reader.GetString(28);
                            appData.V = reader.IsDBNull(29) ? null : reader.GetString(29);
                            appData.W = reader.IsDBNull(30) ? null : reader.GetString(30);
                            appData.X = reader.IsDBNull(31) ? null : reader.GetString(31);
                            appData.Y = reader.IsDBNull(32) ? null : reader.GetString(32);
                            appData.Z = reader.IsDBNull(33) ? null : reader.GetString(33);
                            appData.AB = reader.IsDBNull(34) ? null : reader.GetString(34);
                            appData.BB = reader.IsDBNull(35) ? null : reader.GetString(35);
                            appData.CB = reader.IsDBNull(36) ? null : reader.GetString(36);
                            appData.EB = reader.IsDBNull(37) ? null : reader.GetString(37);
                            appData.FB = reader.IsDBNull(38) ? null : reader.GetString(38);
                            appData.GB = reader.IsDBNull(39) ? null : reader.GetString(39);
                            appData.HB = reader.IsDBNull(40) ? null : reader.GetString(40);
                            appData.IB = reader.IsDBNull(41) ? null : reader.GetString(41);
                            appData.JB = reader.IsDBNull(42) ? null : reader.GetString(42);
                            appData.KB = reader.IsDBNull(43) ? null : reader.GetString(43);
                            appData.LB = reader.IsDBNull(44) ? null : reader.GetString(44);
                            appData.MB = reader.IsDBNull(45) ? null : reader.GetString(45);
                            appData.NB = reader.IsDBNull(46) ? null : reader.GetString(46);
                            appData.OB = reader.IsDBNull(47) ? null : reader.GetString(47);
                            appData.PB = reader.IsDBNull(48) ? null : reader.GetString(48);
                            appData.QB = reader.IsDBNull(49) ? null : reader.GetString(49);
                            appData.RB = reader.IsDBNull(50) ? null : reader.GetString(50);
                            appData.SB = reader.IsDBNull(51) ? null : reader.GetString(51);
                            appData.TB = reader.IsDBNull(52) ? null : reader.GetString(52);
                            appData.UB = reader.IsDBNull(53) ? null : reader.GetString(53);
                            appData.VB = reader.IsDBNull(54) ? null : reader.GetString(54);
                            appData.WB = reader.IsDBNull(55) ? null : reader.GetString(55);
                            appData.XB = reader.IsDBNull(56) ? null : reader.GetString(56);
                            appData.YB = reader.IsDBNull(57) ? null : reader.GetString(57);
                            appData.ZB = reader.IsDBNull(58) ? null : reader.GetString(58);
                            appData.AC = reader.IsDBNull(59) ? null : reader.GetString(59);
                            appData.BC = reader.IsDBNull(60) ? null : reader.GetString(60);
                            appData.DC = reader.IsDBNull(61) ? null : reader.GetString(61);
                            appData.EC = reader.IsDBNull(62) ? null : reader.GetString(62);
                            appData.FC = reader.IsDBNull(63) ? null : reader.GetString(63);
                            appData.GC = reader.IsDBNull(64) ? null : reader.GetString(64);
                            appData.HC = reader.IsDBNull(65) ? null : reader.GetString(65);
                            appData.IC = reader.IsDBNull(66) ? null : reader.GetString(66);
                            appData.JC = reader.IsDBNull(67) ? null : reader.GetString(67);

                            appData.bi = !reader.IsDBNull(68) ? (uint?) reader.GetInt64(68) : null;

                            entry.ModTime = reader.GetInt64(69);

                            entry.EntryId = reader.GetString(70);

                            entry.ActionIfKnown = reader.GetString(71);

                            // The row's DirId serves both as IdIfKnown and as the key for the W
                            // and X lists.
                            long rowId = reader.GetInt64(72);

                            entry.IdIfKnown = rowId;

                            // Lists are fetched only for the objects created above, so an absent
                            // be or bf costs no extra query.
                            if ( appData != null && appData.be != null )
                            {
                                appData.be.bp = NoteAuthorData.SelectNoteAuthors(rowId);
                            }

                            if ( appData != null && appData.bf != null )
                            {
                                appData.bf.bq = SqliteDatabaseUtil.GetDirpathsByCompilePF(rowId);
                            }

                            entries.Add(entry);
                        }
                    }
                }
            }

            return entries;
        }

        /// <summary>
        /// Returns every row in dir at modTime that belongs to an object other than objectId, that
        /// is, the other objects sharing this directory and time. The list is empty when the object
        /// is alone there.
        /// </summary>
        static internal List<MN> K(XK context, string dir, long modTime, long objectId)
        {
            context.E.C();

            List<MN> entries = new List<MN>();

            // Same hash as in the other methods. Stored rows carry this value in DirHash.
            int dirHash = 0;
            for ( int length = dir.Length, index = 0; index < length; ++index )
            {
                int character = dir[index];
                dirHash = 31 * dirHash + character;
            }

            using (var cmdSelect = new SQLiteCommand("SELECT DisplayName, Status, HexHash, VersionName, Size, ContentType, SpecificHexHash, ImageHeight, ImageWidth, HasFakeJoinLuid, VendorFingerprint, ObjectUniqueImmutableTag, ObjectUniqueTag, SectionName, HasAppData, CreationTime, LastModified, LastModifierDisplayName, LastModifierEMailAddress, FileMetadataVersion, AppDataDisplayName, AppDataFileName, AppDataContentType, AppDataFileSize, ExtendedAttributesContentType, ExtendedAttributesInteropVersion, ExtendedAttributesContentPrimaryCategory, ExtendedAttributesContentCategories, ExtendedAttributesHasUniqueShortcutId, ExtendedAttributesRequiresNewUniqueShortcutId, ExtendedAttributesDocumentServer, ExtendedAttributesTargetFileExtension, ExtendedAttributesContentFilterName, ExtendedAttributesContentAttributes, ExtendedAttributesTargetMajorVersion, ExtendedAttributesForExchange, ExtendedAttributesCreationTime, ExtendedAttributesLastModificationTime, ExtendedAttributesLastModifierCompany, ExtendedAttributesLastModifierPersonalName, ExtendedAttributesLastModifierMailingAddress, ExtendedAttributesLastModifierLanguageTag, ExtendedAttributesLastModifierEMailAddress, ExtendedAttributesLastModifierWin32Sid, ExtendedAttributesLastModifierComputerName, ExtendedAttributesLastModifierUserName, ExtendedAttributesCreatorCompany, ExtendedAttributesCreatorPersonalName, ExtendedAttributesCreatorMailingAddress, ExtendedAttributesCreatorLanguageTag, ExtendedAttributesCreatorEMailAddress, ExtendedAttributesCreatorWin32Sid, ExtendedAttributesCreatorComputerName, ExtendedAttributesCreatorUserName, ExtendedAttributesCreatorLocalApplicationId, ExtendedAttributeIsDeleted, ModTimeNewText, ModifierTimeNewText, VersionNumberNew, ContentLengthNew, HydrationNew, RecycleBinItemLocationNew, RecycleBinItemOnlyUploadFromFileUriPartNew, RecycleBinItemTotalParentsPathComponentCountNew, LastSameParentPathComponentCountNew, NotMarkedNew, PinnedNew, MarkedForManualUploadNew, ExtendedAttributeContentBasedName, ModTime, EntryId, ActionIfKnown, DirId FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND ModTime = @ModTime AND ObjectId != @ObjectId", connection))
            {
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmdSelect.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ModTime", modTime));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));

                using (var reader = cmdSelect.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        {

                            Q appData = new Q();

                            MN entry = new MN();
                            entry.appData = appData;

                            appData.bc = reader.IsDBNull(0) ? null : reader.GetString(0);
                            appData.bd = reader.IsDBNull(1) ? null : reader.GetString(1);

                            // As in J: be, bf and bg exist only when their flag column is true.
                            if ( reader.GetBoolean(2) )
                            {
                                appData.be = new R();
                            }

                            if ( reader.GetBoolean(3) )
                            {
                                appData.bf = new S();
                            }

                            if ( reader.GetBoolean(4) )
                            {
                                appData.bg = new T();

                                appData.bg.br = !reader.IsDBNull(5) ? (uint?) reader.GetInt64(5) : null;
                                appData.bg.C = !reader.IsDBNull(6) ? (uint?) reader.GetInt64(6) : null;
                                appData.bg.bs = !reader.IsDBNull(7) ? (bool?) (reader.GetInt32(7) != 0) : null;
                                appData.bg.bt = !reader.IsDBNull(8) ? reader.GetString(8) : null;
                                appData.bg.D = !reader.IsDBNull(9) ? (uint?) reader.GetInt64(9) : null;
                                appData.bg.bu = !reader.IsDBNull(10) ? reader.GetString(10) : null;
                            }

                            appData.D = reader.IsDBNull(11) ? null : reader.GetString(11);
                            appData.E = reader.IsDBNull(12) ? null : reader.GetString(12);
                            appData.F = reader.IsDBNull(13) ? null : reader.GetString(13);
                            appData.G = reader.IsDBNull(14) ? null : reader.GetString(14);
                            appData.H = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.I = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.J = reader.IsDBNull(17) ? null : reader.GetString(17);
                            appData.K = reader.IsDBNull(18) ? null : reader.GetString(18);
                            appData.L = reader.IsDBNull(19) ? null : reader.GetString(19);
                            appData.M = reader.IsDBNull(20) ? null : reader.GetString(20);
                            appData.N = reader.IsDBNull(21) ? null : reader.GetString(21);
                            appData.O = reader.IsDBNull(22) ? null : reader.GetString(22);
                            appData.P = reader.IsDBNull(23) ? null : reader.GetString(23);
                            appData.bh = reader.IsDBNull(24) ? null : reader.GetString(24);
                            appData.R = reader.IsDBNull(25) ? null : reader.GetString(25);
                            appData.S = reader.IsDBNull(26) ? null : reader.GetString(26);
                            appData.T = reader.IsDBNull(27) ? null : reader.GetString(27);
                            appData.U = reader.IsDBNull(28) ? null : reader.GetString(28);
                            appData.V = reader.IsDBNull(29) ? null : reader.GetString(29);
                            appData.W = reader.IsDBNull(30) ? null : reader.GetString(30);
                            appData.X = reader.IsDBNull(31) ? null : reader.GetString(31);
                            appData.Y = reader.IsDBNull(32) ? null : reader.GetString(32);
                            appData.Z = reader.IsDBNull(33) ? null : reader.GetString(33);
                            appData.AB = reader.IsDBNull(34) ? null : reader.GetString(34);
                            appData.BB = reader.IsDBNull(35) ? null : reader.GetString(35);
                            appData.CB = reader.IsDBNull(36) ? null : reader.GetString(36);
                            appData.EB = reader.IsDBNull(37) ? null : reader.GetString(37);
                            appData.FB = reader.IsDBNull(38) ? null : reader.GetString(38);
                            appData.GB = reader.IsDBNull(39) ? null : reader.GetString(39);
                            appData.HB = reader.IsDBNull(40) ? null : reader.GetString(40);
                            appData.IB = reader.IsDBNull(41) ? null : reader.GetString(41);
                            appData.JB = reader.IsDBNull(42) ? null : reader.GetString(42);
                            appData.KB = reader.IsDBNull(43) ? null : reader.GetString(43);
                            appData.LB = reader.IsDBNull(44) ? null : reader.GetString(44);
                            appData.MB = reader.IsDBNull(45) ? null : reader.GetString(45);
                            appData.NB = reader.IsDBNull(46) ? null : reader.GetString(46);
                            appData.OB = reader.IsDBNull(47) ? null : reader.GetString(47);
                            appData.PB = reader.IsDBNull(48) ? null : reader.GetString(48);
                            appData.QB = reader.IsDBNull(49) ? null : reader.GetString(49);
                            appData.RB = reader.IsDBNull(50) ? null : reader.GetString(50);
                            appData.SB = reader.IsDBNull(51) ? null : reader.GetString(51);
                            appData.TB = reader.IsDBNull(52) ? null : reader.GetString(52);
                            appData.UB = reader.IsDBNull(53) ? null : reader.GetString(53);
                            appData.VB = reader.IsDBNull(54) ? null : reader.GetString(54);
                            appData.WB = reader.IsDBNull(55) ? null : reader.GetString(55);
                            appData.XB = reader.IsDBNull(56) ? null : reader.GetString(56);
                            appData.YB = reader.IsDBNull(57) ? null : reader.GetString(57);
                            appData.ZB = reader.IsDBNull(58) ? null : reader.GetString(58);
                            appData.AC = reader.IsDBNull(59) ? null : reader.GetString(59);
                            appData.BC = reader.IsDBNull(60) ? null : reader.GetString(60);
                            appData.DC = reader.IsDBNull(61) ? null : reader.GetString(61);
                            appData.EC = reader.IsDBNull(62) ? null : reader.GetString(62);
                            appData.FC = reader.IsDBNull(63) ? null : reader.GetString(63);
                            appData.GC = reader.IsDBNull(64) ? null : reader.GetString(64);
                            appData.HC = reader.IsDBNull(65) ? null : reader.GetString(65);
                            appData.IC = reader.IsDBNull(66) ? null : reader.GetString(66);
                            appData.JC = reader.IsDBNull(67) ? null : reader.GetString(67);

                            appData.bi = !reader.IsDBNull(68) ? (uint?) reader.GetInt64(68) : null;

                            entry.ModTime = reader.GetInt64(69);

                            entry.EntryId = reader.GetString(70);

                            entry.ActionIfKnown = reader.GetString(71);

                            long rowId = reader.GetInt64(72);

                            entry.IdIfKnown = rowId;

                            // Each present list costs one extra lookup per row.
                            if ( appData != null && appData.be != null )
                            {
                                appData.be.bp = NoteAuthorData.SelectNoteAuthors(rowId);
                            }

                            if ( appData != null && appData.bf != null )
                            {
                                appData.bf.bq = SqliteDatabaseUtil.GetDirpathsByCompilePF(rowId);
                            }

                            entries.Add(entry);
                        }
                    }
                }
            }

            // Closed only after every row, including its lists, has been read.
            context.E.D();

            return entries;
        }

        static internal List<MN> L(XK context, long firstKey, long secondKey, string objectName)
        {
            context.F.C();

            List<MN> entries = new List<MN>();

            // objectName is the rows' Dir, hashed as in the other methods. firstKey is their DirId
            // and secondKey their ObjectId.
            int dirHash = 0;
            for ( int length = objectName.Length, index = 0; index < length; ++index )
            {
                int character = objectName[index];
                dirHash = 31 * dirHash + character;
            }

            using (var cmdSelect = new SQLiteCommand("SELECT DisplayName, Status, HexHash, VersionName, Size, ContentType, SpecificHexHash, ImageHeight, ImageWidth, HasFakeJoinLuid, VendorFingerprint, ObjectUniqueImmutableTag, ObjectUniqueTag, SectionName, HasAppData, CreationTime, LastModified, LastModifierDisplayName, LastModifierEMailAddress, FileMetadataVersion, AppDataDisplayName, AppDataFileName, AppDataContentType, AppDataFileSize, ExtendedAttributesContentType, ExtendedAttributesInteropVersion, ExtendedAttributesContentPrimaryCategory, ExtendedAttributesContentCategories, ExtendedAttributesHasUniqueShortcutId, ExtendedAttributesRequiresNewUniqueShortcutId, ExtendedAttributesDocumentServer, ExtendedAttributesTargetFileExtension, ExtendedAttributesContentFilterName, ExtendedAttributesContentAttributes, ExtendedAttributesTargetMajorVersion, ExtendedAttributesForExchange, ExtendedAttributesCreationTime, ExtendedAttributesLastModificationTime, ExtendedAttributesLastModifierCompany, ExtendedAttributesLastModifierPersonalName, ExtendedAttributesLastModifierMailingAddress, ExtendedAttributesLastModifierLanguageTag, ExtendedAttributesLastModifierEMailAddress, ExtendedAttributesLastModifierWin32Sid, ExtendedAttributesLastModifierComputerName, ExtendedAttributesLastModifierUserName, ExtendedAttributesCreatorCompany, ExtendedAttributesCreatorPersonalName, ExtendedAttributesCreatorMailingAddress, ExtendedAttributesCreatorLanguageTag, ExtendedAttributesCreatorEMailAddress, ExtendedAttributesCreatorWin32Sid, ExtendedAttributesCreatorComputerName, ExtendedAttributesCreatorUserName, ExtendedAttributesCreatorLocalApplicationId, ExtendedAttributeIsDeleted, ModTimeNewText, ModifierTimeNewText, VersionNumberNew, ContentLengthNew, HydrationNew, RecycleBinItemLocationNew, RecycleBinItemOnlyUploadFromFileUriPartNew, RecycleBinItemTotalParentsPathComponentCountNew, LastSameParentPathComponentCountNew, NotMarkedNew, PinnedNew, MarkedForManualUploadNew, ExtendedAttributeContentBasedName, ModTime, EntryId, ActionIfKnown, DirId FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND DirId = @DirId AND ObjectId = @ObjectId", connection))
            {
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirId", firstKey));
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmdSelect.Parameters.Add(new SQLiteParameter("@Dir", objectName));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ObjectId", secondKey));

                using (var reader = cmdSelect.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        {

                            Q appData = new Q();

                            MN entry = new MN();
                            entry.appData = appData;

                            appData.bc = reader.IsDBNull(0) ? null : reader.GetString(0);
                            appData.bd = reader.IsDBNull(1) ? null : reader.GetString(1);

                            if (reader.GetBoolean(2))
                            {
                                appData.be = new R();
                            }

                            if (reader.GetBoolean(3))
                            {
                                appData.bf = new S();
                            }

                            if (reader.GetBoolean(4))
                            {
                                appData.bg = new T();

                                appData.bg.br = !reader.IsDBNull(5) ? (uint?)reader.GetInt64(5) : null;
                                appData.bg.C = !reader.IsDBNull(6) ? (uint?)reader.GetInt64(6) : null;
                                appData.bg.bs = !reader.IsDBNull(7) ? (bool?)(reader.GetInt32(7) != 0) : null;
                                appData.bg.bt = !reader.IsDBNull(8) ? reader.GetString(8) : null;
                                appData.bg.D = !reader.IsDBNull(9) ? (uint?)reader.GetInt64(9) : null;
                                appData.bg.bu = !reader.IsDBNull(10) ? reader.GetString(10) : null;
                            }

                            appData.D = reader.IsDBNull(11) ? null : reader.GetString(11);
                            appData.E = reader.IsDBNull(12) ? null : reader.GetString(12);
                            appData.F = reader.IsDBNull(13) ? null : reader.GetString(13);
                            appData.G = reader.IsDBNull(14) ? null : reader.GetString(14);
                            appData.H = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.I = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.J = reader.IsDBNull(17) ? null : reader.GetString(17);
                            appData.K = reader.IsDBNull(18) ? null : reader.GetString(18);
                            appData.L = reader.IsDBNull(19) ? null : reader.GetString(19);
                            appData.M = reader.IsDBNull(20) ? null : reader.GetString(20);
                            appData.N = reader.IsDBNull(21) ? null : reader.GetString(21);
                            appData.O = reader.IsDBNull(22) ? null : reader.GetString(22);
                            appData.P = reader.IsDBNull(23) ? null : reader.GetString(23);
                            appData.bh = reader.IsDBNull(24) ? null : reader.GetString(24);
                            appData.R = reader.IsDBNull(25) ? null : reader.GetString(25);
                            appData.S = reader.IsDBNull(26) ? null : reader.GetString(26);
                            appData.T = reader.IsDBNull(27) ? null : reader.GetString(27);
                            appData.U = reader.IsDBNull(28) ? null : reader.GetString(28);
                            appData.V = reader.IsDBNull(29) ? null : reader.GetString(29);
                            appData.W = reader.IsDBNull(30) ? null : reader.GetString(30);
                            appData.X = reader.IsDBNull(31) ? null : reader.GetString(31);
                            appData.Y = reader.IsDBNull(32) ? null : reader.GetString(32);
                            appData.Z = reader.IsDBNull(33) ? null : reader.GetString(33);
                            appData.AB = reader.IsDBNull(34) ? null : reader.GetString(34);
                            appData.BB = reader.IsDBNull(35) ? null : reader.GetString(35);
                            appData.CB = reader.IsDBNull(36) ? null : reader.GetString(36);
                            appData.EB = reader.IsDBNull(37) ? null : reader.GetString(37);
                            appData.FB = reader.IsDBNull(38) ? null : reader.GetString(38);
                            appData.GB = reader.IsDBNull(39) ? null : reader.GetString(39);
                            appData.HB = reader.IsDBNull(40) ? null : reader.GetString(40);
                            appData.IB = reader.IsDBNull(41) ? null : reader.GetString(41);
                            appData.JB = reader.IsDBNull(42) ? null : reader.GetString(42);
                            appData.KB = reader.IsDBNull(43) ? null : reader.GetString(43);
                            appData.LB = reader.IsDBNull(44) ? null : reader.GetString(44);
                            appData.MB = reader.IsDBNull(45) ? null : reader.GetString(45);
                            appData.NB = reader.IsDBNull(46) ? null : reader.GetString(46);
                            appData.OB = reader.IsDBNull(47) ? null : reader.GetString(47);
                            appData.PB = reader.IsDBNull(48) ? null : reader.GetString(48);
                            appData.QB = reader.IsDBNull(49) ? null : reader.GetString(49);
                            appData.RB = reader.IsDBNull(50) ? null : reader.GetString(50);
                            appData.SB = reader.IsDBNull(51) ? null : reader.GetString(51);
                            appData.TB = reader.IsDBNull(52) ? null : reader.GetString(52);
                            appData.UB = reader.IsDBNull(53) ? null : reader.GetString(53);
                            appData.VB = reader.IsDBNull(54) ? null : reader.GetString(54);
                            appData.WB = reader.IsDBNull(55) ? null : reader.GetString(55);
                            appData.XB = reader.IsDBNull(56) ? null : reader.GetString(56);
                            appData.YB = reader.IsDBNull(57) ? null : reader.GetString(57);
                            appData.ZB = reader.IsDBNull(58) ? null : reader.GetString(58);
                            appData.AC = reader.IsDBNull(59) ? null : reader.GetString(59);
                            appData.BC = reader.IsDBNull(60) ? null : reader.GetString(60);
                            appData.DC = reader.IsDBNull(61) ? null : reader.GetString(61);
                            appData.EC = reader.IsDBNull(62) ? null : reader.GetString(62);
                            appData.FC = reader.IsDBNull(63) ? null : reader.GetString(63);
                            appData.GC = reader.IsDBNull(64) ? null : reader.GetString(64);
                            appData.HC = reader.IsDBNull(65) ? null : reader.GetString(65);
                            appData.IC = reader.IsDBNull(66) ? null : reader.GetString(66);
                            appData.JC = reader.IsDBNull(67) ? null : reader.GetString(67);

                            appData.bi = !reader.IsDBNull(68) ? (uint?)reader.GetInt64(68) : null;

                            entry.ModTime = reader.GetInt64(69);

                            entry.EntryId = reader.GetString(70);

                            entry.ActionIfKnown = reader.GetString(71);

                            long rowId = reader.GetInt64(72);

                            entry.IdIfKnown = rowId;

                            if (appData != null && appData.be != null)
                            {
                                appData.be.bp = NoteAuthorData.SelectNoteAuthors(rowId);
                            }

                            if (appData != null && appData.bf != null)
                            {
                                appData.bf.bq = SqliteDatabaseUtil.GetDirpathsByCompilePF(rowId);
                            }

                            entries.Add(entry);
                        }
                    }
                }
            }

            context.F.D();

            return entries;
        }

        /// <summary>
        /// Returns every row with this DirId and DirHash, or an empty list when none match. dirHash
        /// arrives as a long, but rows hold the int hash computed elsewhere in this class, so only
        /// values within int range can match.
        /// </summary>
        static internal List<MN> M(XK context, long dirId, long dirHash)
        {
            context.G.C();

            List<MN> entries = new List<MN>();

            using (var cmdSelect = new SQLiteCommand("SELECT DisplayName, Status, HexHash, VersionName, Size, ContentType, SpecificHexHash, ImageHeight, ImageWidth, HasFakeJoinLuid, VendorFingerprint, ObjectUniqueImmutableTag, ObjectUniqueTag, SectionName, HasAppData, CreationTime, LastModified, LastModifierDisplayName, LastModifierEMailAddress, FileMetadataVersion, AppDataDisplayName, AppDataFileName, AppDataContentType, AppDataFileSize, ExtendedAttributesContentType, ExtendedAttributesInteropVersion, ExtendedAttributesContentPrimaryCategory, ExtendedAttributesContentCategories, ExtendedAttributesHasUniqueShortcutId, ExtendedAttributesRequiresNewUniqueShortcutId, ExtendedAttributesDocumentServer, ExtendedAttributesTargetFileExtension, ExtendedAttributesContentFilterName, ExtendedAttributesContentAttributes, ExtendedAttributesTargetMajorVersion, ExtendedAttributesForExchange, ExtendedAttributesCreationTime, ExtendedAttributesLastModificationTime, ExtendedAttributesLastModifierCompany, ExtendedAttributesLastModifierPersonalName, ExtendedAttributesLastModifierMailingAddress, ExtendedAttributesLastModifierLanguageTag, ExtendedAttributesLastModifierEMailAddress, ExtendedAttributesLastModifierWin32Sid, ExtendedAttributesLastModifierComputerName, ExtendedAttributesLastModifierUserName, ExtendedAttributesCreatorCompany, ExtendedAttributesCreatorPersonalName, ExtendedAttributesCreatorMailingAddress, ExtendedAttributesCreatorLanguageTag, ExtendedAttributesCreatorEMailAddress, ExtendedAttributesCreatorWin32Sid, ExtendedAttributesCreatorComputerName, ExtendedAttributesCreatorUserName, ExtendedAttributesCreatorLocalApplicationId, ExtendedAttributeIsDeleted, ModTimeNewText, ModifierTimeNewText, VersionNumberNew, ContentLengthNew, HydrationNew, RecycleBinItemLocationNew, RecycleBinItemOnlyUploadFromFileUriPartNew, RecycleBinItemTotalParentsPathComponentCountNew, LastSameParentPathComponentCountNew, NotMarkedNew, PinnedNew, MarkedForManualUploadNew, ExtendedAttributeContentBasedName, ModTime, EntryId, ActionIfKnown, DirId FROM DirSync WHERE DirId = @DirId AND DirHash = @DirHash", connection))
            {
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirId", dirId));
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));

                using (var reader = cmdSelect.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        {

                            Q appData = new Q();

                            MN entry = new MN();
                            entry.appData = appData;

                            appData.bc = reader.IsDBNull(0) ? null : reader.GetString(0);
                            appData.bd = reader.IsDBNull(1) ? null : reader.GetString(1);

                            if (reader.GetBoolean(2))
                            {
                                appData.be = new R();
                            }

                            if (reader.GetBoolean(3))
                            {
                                appData.bf = new S();
                            }

                            if (reader.GetBoolean(4))
                            {
                                // As in the other readers, the members of bg are filled only when
                                // its flag column is true.
                                appData.bg = new T();

                                appData.bg.br = !reader.IsDBNull(5) ? (uint?)reader.GetInt64(5) : null;
                                appData.bg.C = !reader.IsDBNull(6) ? (uint?)reader.GetInt64(6) : null;
                                appData.bg.bs = !reader.IsDBNull(7) ? (bool?)(reader.GetInt32(7) != 0) : null;
                                appData.bg.bt = !reader.IsDBNull(8) ? reader.GetString(8) : null;
                                appData.bg.D = !reader.IsDBNull(9) ? (uint?)reader.GetInt64(9) : null;
                                appData.bg.bu = !reader.IsDBNull(10) ? reader.GetString(10) : null;
                            }

                            appData.D = reader.IsDBNull(11) ? null : reader.GetString(11);
                            appData.E = reader.IsDBNull(12) ? null : reader.GetString(12);
                            appData.F = reader.IsDBNull(13) ? null : reader.GetString(13);
                            appData.G = reader.IsDBNull(14) ? null : reader.GetString(14);
                            appData.H = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.I = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.J = reader.IsDBNull(17) ? null : reader.GetString(17);
                            appData.K = reader.IsDBNull(18) ? null : reader.GetString(18);
                            appData.L = reader.IsDBNull(19) ? null : reader.GetString(19);
                            appData.M = reader.IsDBNull(20) ? null : reader.GetString(20);
                            appData.N = reader.IsDBNull(21) ? null : reader.GetString(21);
                            appData.O = reader.IsDBNull(22) ? null : reader.GetString(22);
                            appData.P = reader.IsDBNull(23) ? null : reader.GetString(23);
                            appData.bh = reader.IsDBNull(24) ? null : reader.GetString(24);
                            appData.R = reader.IsDBNull(25) ? null : reader.GetString(25);
                            appData.S = reader.IsDBNull(26) ? null : reader.GetString(26);
                            appData.T = reader.IsDBNull(27) ? null : reader.GetString(27);
                            appData.U = reader.IsDBNull(28) ? null : reader.GetString(28);
                            appData.V = reader.IsDBNull(29) ? null : reader.GetString(29);
                            appData.W = reader.IsDBNull(30) ? null : reader.GetString(30);
                            appData.X = reader.IsDBNull(31) ? null : reader.GetString(31);
                            appData.Y = reader.IsDBNull(32) ? null : reader.GetString(32);
                            appData.Z = reader.IsDBNull(33) ? null : reader.GetString(33);
                            appData.AB = reader.IsDBNull(34) ? null : reader.GetString(34);
                            appData.BB = reader.IsDBNull(35) ? null : reader.GetString(35);
                            appData.CB = reader.IsDBNull(36) ? null : reader.GetString(36);
                            appData.EB = reader.IsDBNull(37) ? null : reader.GetString(37);
                            appData.FB = reader.IsDBNull(38) ? null : reader.GetString(38);
                            appData.GB = reader.IsDBNull(39) ? null : reader.GetString(39);
                            appData.HB = reader.IsDBNull(40) ? null : reader.GetString(40);
                            appData.IB = reader.IsDBNull(41) ? null : reader.GetString(41);
                            appData.JB = reader.IsDBNull(42) ? null : reader.GetString(42);
                            appData.KB = reader.IsDBNull(43) ? null : reader.GetString(43);
                            appData.LB = reader.IsDBNull(44) ? null : reader.GetString(44);
                            appData.MB = reader.IsDBNull(45) ? null : reader.GetString(45);
                            appData.NB = reader.IsDBNull(46) ? null : reader.GetString(46);
                            appData.OB = reader.IsDBNull(47) ? null : reader.GetString(47);
                            appData.PB = reader.IsDBNull(48) ? null : reader.GetString(48);
                            appData.QB = reader.IsDBNull(49) ? null : reader.GetString(49);
                            appData.RB = reader.IsDBNull(50) ? null : reader.GetString(50);
                            appData.SB = reader.IsDBNull(51) ? null : reader.GetString(51);
                            appData.TB = reader.IsDBNull(52) ? null : reader.GetString(52);
                            appData.UB = reader.IsDBNull(53) ? null : reader.GetString(53);
                            appData.VB = reader.IsDBNull(54) ? null : reader.GetString(54);
                            appData.WB = reader.IsDBNull(55) ? null : reader.GetString(55);
                            appData.XB = reader.IsDBNull(56) ? null : reader.GetString(56);
                            appData.YB = reader.IsDBNull(57) ? null : reader.GetString(57);
                            appData.ZB = reader.IsDBNull(58) ? null : reader.GetString(58);
                            appData.AC = reader.IsDBNull(59) ? null : reader.GetString(59);
                            appData.BC = reader.IsDBNull(60) ? null : reader.GetString(60);
                            appData.DC = reader.IsDBNull(61) ? null : reader.GetString(61);
                            appData.EC = reader.IsDBNull(62) ? null : reader.GetString(62);
                            appData.FC = reader.IsDBNull(63) ? null : reader.GetString(63);
                            appData.GC = reader.IsDBNull(64) ? null : reader.GetString(64);
                            appData.HC = reader.IsDBNull(65) ? null : reader.GetString(65);
                            appData.IC = reader.IsDBNull(66) ? null : reader.GetString(66);
                            appData.JC = reader.IsDBNull(67) ? null : reader.GetString(67);

                            appData.bi = !reader.IsDBNull(68) ? (uint?)reader.GetInt64(68) : null;

                            entry.ModTime = reader.GetInt64(69);

                            entry.EntryId = reader.GetString(70);

                            entry.ActionIfKnown = reader.GetString(71);

                            // The same DirId that selected the row keys its lists.
                            long rowId = reader.GetInt64(72);

                            entry.IdIfKnown = rowId;

                            if (appData != null && appData.be != null)
                            {
                                appData.be.bp = NoteAuthorData.SelectNoteAuthors(rowId);
                            }

                            if (appData != null && appData.bf != null)
                            {
                                appData.bf.bq = SqliteDatabaseUtil.GetDirpathsByCompilePF(rowId);
                            }

                            entries.Add(entry);
                        }
                    }
                }
            }

            context.G.D();

            return entries;
        }
    }
}
