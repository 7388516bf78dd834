/*
 * Keeps objects and their contact metadata as rows of the DirSync table in SQLite. Each row
 * carries a directory, a hash of it, an object id and name, a signed ModTime, the flattened
 * ContactApplicationData and a DirId that keys two string lists held by NoteAuthorData and
 * SqliteDatabaseUtil. Init seeds the id counter and hands the shared connection to both list
 * stores. AddObject then writes a row and its lists, and four readers rebuild ManifestEntry
 * objects from one fixed column order. Most methods run their SQL between StartOrWait and Done on
 * a member of the DBIO context, and restoring a negated ModTime is split into a search that
 * returns an Action and a separate write.
 */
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
    /// Init must run once before any other method, because the connection field stays null until then
    /// and every command below runs on it.
    /// </summary>
    static class DirSyncStore
    {
        /// <summary>
        /// Assigned only by Init. All commands in this class run on it.
        /// </summary>
        static SQLiteConnection connection = null;
        /// <summary>
        /// Last DirId handed out. Init seeds it and only AddObject advances it afterwards, through
        /// Interlocked.Increment, so two concurrent calls to AddObject never draw the same value.
        /// </summary>
        static long lastDirId = -1;

        /// <summary>
        /// Stores the connection, seeds the counter from one scalar query and then connects the two
        /// list stores. Calling it again replaces the connection and reseeds the counter from
        /// whatever the table holds at that moment.
        /// </summary>
        static internal void Init(SQLiteConnection dbConnection)
        {
            // Assigned before the query below, because the command is built on this field.
            connection = dbConnection;
            // The counter starts at the largest DirId, so ids stay unique after deletes. With a
            // largest DirId of 5, the first call to AddObject draws 6.
            using (var cmd = new SQLiteCommand("SELECT MAX(DirId) FROM DirSync", connection))
            {
                var result = cmd.ExecuteScalar();
                // MAX over an empty table yields SQL NULL, which arrives as DBNull.Value, so the
                // counter falls back to -1 and the first AddObject draws 0. Any other result is
                // parsed from its text form into a long.
                lastDirId = DBNull.Value.Equals(result) ? -1 : long.Parse(result.ToString());
            }

            // The list stores are started only after the counter is seeded, and they receive the same
            // connection.
            NoteAuthorData.Connect(connection);
            SqliteDatabaseUtil.SetConn(connection);
        }

        /// <summary>
        /// Removes every row whose ModTime equals modTime exactly, in any dir and for any object,
        /// and returns how many went, 0 when none match. The sign counts: DeleteByModTime(ctx, 500)
        /// leaves a row holding -500. Only the DirSync table is changed here.
        /// </summary>
        static internal int DeleteByModTime(DBIO context, long modTime)
        {
            // Shares the contentBump member with MoveModTime, so both bulk ModTime operations use
            // one bracket.
            context.contentBump.StartOrWait();

            int result;
            using (var cmd = new SQLiteCommand("DELETE FROM DirSync     WHERE ModTime = @ModTime", connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("@ModTime", modTime));
                // ExecuteNonQuery returns the number of rows the DELETE removed, and that count is
                // returned unchanged after the bracket closes.
                result = cmd.ExecuteNonQuery();
            }

            context.contentBump.Done();
            return result;
        }

        /// <summary>
        /// Rewrites ModTime from modTime to newModTime on every matching row, across all dirs and
        /// objects, and returns the number of rows changed. With rows holding 7, 7 and 9,
        /// MoveModTime(ctx, 7, 12) turns both 7s into 12 and returns 2, and the 9 stays. The sign
        /// is compared as given, so moving 7 leaves a row at -7 alone.
        /// </summary>
        static internal int MoveModTime(DBIO context, long modTime, long newModTime)
        {
            // Bracketed on contentBump like DeleteByModTime, so a move and a bulk delete go
            // through the same member.
            context.contentBump.StartOrWait();

            int result;
            using (var cmd = new SQLiteCommand("UPDATE DirSync SET ModTime = @NewModTime WHERE ModTime = @ModTime", connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("@ModTime", modTime));
                cmd.Parameters.Add(new SQLiteParameter("@NewModTime", newModTime));
                // Parameters are matched by name, so @ModTime filters and @NewModTime is the value
                // written, whatever order they were added in.
                result = cmd.ExecuteNonQuery();
            }

            context.contentBump.Done();

            return result;
        }

        /// <summary>
        /// Deletes the rows of dir that match modTime and objectName, and returns true when a row
        /// went. objectId is not among the conditions of either statement and appears only in the
        /// log lines and the exception text. The matching rows are first read and logged with tag
        /// LongB, and the delete then runs under the same four conditions.
        /// </summary>
        static internal bool DeleteObject(DBIO context, string dir, long modTime, long objectId, string objectName)
        {
            // The select, the delete and their logging all run inside the contentFind bracket,
            // which is closed before the count check below.
            context.contentFind.StartOrWait();

            // Rows can hold a ModTime either as given or negated, because RestoreModTimeIfExists
            // and ExecuteRestoreModTime search for the negated form and restore it. This method
            // matches only the value as given.
            long positiveModTime = modTime;
            long negatedModTime = -modTime;

            // The hash is h = 31 * h + c over the UTF-16 code units of dir, in int arithmetic that
            // wraps on overflow in C#'s default unchecked context. For "ab": 97, then 97 * 31 + 98
            // = 3105. An empty dir hashes to 0. AddObject stores this same value in DirHash, so
            // every copy of this loop must stay identical or existing rows stop matching.
            int dirHash = 0;
            for ( int length = dir.Length, index = 0; index < length; ++index )
            {
                int character = dir[index];
                dirHash = 31 * dirHash + character;
            }

            // Dir is compared as well as DirHash because different dirs can share a hash. "Aa"
            // gives 65 * 31 + 97 = 2112 and "BB" gives 66 * 31 + 66 = 2112, and only the Dir text
            // tells them apart.
            using ( var cmdSelect = new SQLiteCommand("SELECT DirId, ObjectId FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND ModTime = @ModTime AND ObjectName = @ObjectName", connection))
            {
                cmdSelect.Parameters.Add(new SQLiteParameter("@NewModTime", negatedModTime));
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmdSelect.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ModTime", positiveModTime));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ObjectName", objectName));

                // The rows are buffered in a list, so their count is known before the first log
                // line is written.
                using (var reader = cmdSelect.ExecuteReader())
                {
                    List<Tuple<long, long>> rows = new List<Tuple<long,long>>();

                    while (reader.Read())
                    {
                        // Column 0 is DirId and column 1 is ObjectId, in the order of the SELECT
                        // list above.
                        long rowDirId = reader.GetInt64(0);
                        long rowObjectId = reader.GetInt64(1);

                        rows.Add( Tuple.Create(rowDirId, rowObjectId) );
                    }

                    // The header line with the row count is written only when the conditions
                    // matched more than one row.
                    if ( rows.Count > 1 )
                    {
                        // Log layout: local time, thread id, a tag, then the values. The tags LongB
                        // here, MoveA and MoveB in RestoreModTimeIfExists and InsertA in AddObject
                        // mark which method wrote the line.
                        Console.WriteLine(DateTime.Now.ToString() + "   " + GlobalModule.CurrentThreadId + "   " + "LongB   " + rows.Count.ToString() + "   " + objectId.ToString() + "   " + positiveModTime.ToString() + "   " + "  " + dir);
                    }

                    // Every matched row gets its own LongB line, in the single-match case too.
                    // Each line holds the stored DirId, objectName, the stored ObjectId, the
                    // passed objectId, modTime and dir. With no match nothing is logged.
                    for (int rowIndex = 0; rowIndex < rows.Count; ++rowIndex)
                    {
                        Console.WriteLine(DateTime.Now.ToString() + "   " + GlobalModule.CurrentThreadId + "   " + "LongB   " + rows[rowIndex].Item1.ToString()  +  "   " + objectName + "   " + rows[rowIndex].Item2.ToString() +  "   " +   objectId.ToString() + "   " + positiveModTime.ToString() + "   " + "  " + dir);
                    }
                }
            }

            int deleted;
            // The same four conditions as the SELECT, with the same dirHash and positive ModTime,
            // so it targets the rows that were just logged.
            using (var cmd = new SQLiteCommand("DELETE FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND ModTime = @ModTime AND ObjectName = @ObjectName", connection))
            {
                cmd.Parameters.Add(new SQLiteParameter("@NewModTime", negatedModTime));
                cmd.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmd.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmd.Parameters.Add(new SQLiteParameter("@ModTime", positiveModTime));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectName", objectName));
                
                // The count of removed rows decides both the exception below and the return value.
                deleted = cmd.ExecuteNonQuery();
            }

            // context.contentFind is closed before the possible throw, so an ambiguous delete does
            // not leave it open.
            context.contentFind.Done();

            // With two or more rows removed, the method throws an exception whose text starts with
            // LongBB and holds the count, objectId, modTime and dir. The rows are already deleted
            // when it is raised.
            if (deleted > 1)
            {
                throw new Exception("LongBB   " + deleted.ToString()  +  "   " + objectId.ToString() + "   " + positiveModTime.ToString() + "   " + "  " + dir);
            }

            // Returns true for exactly one removed row and false for none.
            return deleted != 0;
        }

        /// <summary>
        /// Looks for the row of objectId in dir that carries the negated modTime. Returns null when
        /// there is none and throws when there is more than one. Otherwise it returns an Action
        /// that, when invoked, has ExecuteRestoreModTime turn that ModTime back into the positive
        /// value. Nothing is written until the Action runs.
        /// </summary>
        static internal Action RestoreModTimeIfExists(DBIO context, string dir, long modTime, long objectId)
        {
            // The search runs inside the contentAdd bracket, which is closed again before this
            // method returns or throws.
            context.contentAdd.StartOrWait();

            // The row is searched for under the negated time and given back the time as passed.
            // With modTime 500, a row holding -500 is found and the Action later writes 500. With
            // modTime 0 both values are 0, so a row at ModTime 0 matches and is rewritten
            // unchanged.
            long negatedModTime = -modTime;

            long newModTime = modTime;

            // Same hash as in the other methods. The returned Action captures it, so
            // ExecuteRestoreModTime keys on the exact value used by this search.
            int dirHash = 0;
            {
                int length = dir.Length;
                for ( int index = 0 ; index < length; ++index )
                {
                    int character = dir[index];
                    dirHash = 31 * dirHash + character;
                }
            }

            // Buffered so that context.contentAdd can be closed before any logging or throwing.
            List<Tuple<long, string, long>> matches = new List<Tuple<long, string, long>>();

            // Matches by object id rather than by name, unlike DeleteObject.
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
                        // ObjectName is read with GetString and no IsDBNull check.
                        string rowObjectName = reader.GetString(1);
                        long rowObjectId = reader.GetInt64(2);

                        matches.Add( Tuple.Create(rowDirId, rowObjectName, rowObjectId) );
                    }
                }
            }

            // context.contentAdd is closed right after the read, before the logging and the
            // possible throw. The returned Action therefore runs outside it.
            context.contentAdd.Done();

            // With more than one match, a MoveA header with the count goes first, then the MoveB
            // lines below.
            if ( matches.Count > 1)
            {
                Console.WriteLine(DateTime.Now.ToString() + "   " + GlobalModule.CurrentThreadId + "   " + "MoveA   " + matches.Count.ToString() + "   " + objectId.ToString() + "   " + negatedModTime.ToString() + "   " + "  " + dir);
            }

            // Each match is logged on its own MoveB line, with the stored DirId, ObjectName and
            // ObjectId followed by the passed objectId, the negated time and dir.
            for (int matchIndex = 0; matchIndex < matches.Count; ++matchIndex)
            {
                Console.WriteLine(DateTime.Now.ToString() + "   " + GlobalModule.CurrentThreadId + "   " + "MoveB   " + matches[matchIndex].Item1.ToString() + "   " + matches[matchIndex].Item2 + "   " + matches[matchIndex].Item3.ToString() + "   " + objectId.ToString() + "   " + negatedModTime.ToString() + "   " + "  " + dir);
            }

            // Two or more matches end in an exception tagged MoveC after all of them are logged,
            // so the caller gets no Action and nothing is written.
            if (matches.Count > 1 )
            {
                throw new Exception("MoveC   " + matches.Count.ToString() + "   " + objectId.ToString() + "   " + negatedModTime.ToString() + "   " + "  " + dir);
            }

            // Returns null for no match and an Action for exactly one. The lambda captures
            // context, dir, dirHash and both times, so the write uses this call's values whenever
            // it runs. A second invocation runs the UPDATE again, and by then no row holds the
            // negated time unless one was written since.
            return matches.Count > 0 ? new Action(() => DirSyncStore.ExecuteRestoreModTime(context, dir, dirHash, negatedModTime, newModTime, objectId)) : null;
        }

        /// <summary>
        /// Applies the change found by RestoreModTimeIfExists. The WHERE clause uses the same keys
        /// it searched on: hash, dir, negated time and object id. The returned row count is
        /// ignored, so if the row vanished since RestoreModTimeIfExists ran, the update does
        /// nothing and reports nothing.
        /// </summary>
        static internal void ExecuteRestoreModTime(DBIO context, string dir, int dirHash, long modTime, long newModTime, long objectId)
        {
            // The SET writes Dir and DirHash back to the values the WHERE already requires, so
            // ModTime is the only stored value that actually changes. The hash is passed in rather
            // than recomputed, so it equals the one the search used.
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
        /// Inserts one DirSync row for the object and its metadata. It then writes the Categories
        /// and Children string lists into the list stores under the new id. Returns true when the
        /// row was inserted. A null appData writes DBNull to every metadata column and false to
        /// each presence flag.
        /// </summary>
        static internal bool AddObject(DBIO context, long dirId, long objectId, string dir, long modTime, string objectName, ContactApplicationData appData)
        {
            // The insert, both list writes and the InsertA log line all run under contentInsert.
            // Done is reached inside the using block, just before the return.
            context.contentInsert.StartOrWait();

            // Every row inserted here gets 1 in ModifierTimeNew.
            int modifierTime = 1;

            // UtcNow.Ticks, in 100-nanosecond units, is read once. It goes into ModTimeNew and
            // into the InsertA log line. GetByModTimeNew selects on that column, so rows inserted
            // with the same tick value come back together.
            long ticks = DateTime.UtcNow.Ticks;

            // The same hash loop as DeleteObject. A change here must be made in every copy, or
            // lookups by dir stop finding the rows written from now on.
            int dirHash = 0;
            for ( int length = dir.Length, index = 0; index < length; ++index )
            {
                int character = dir[index];
                dirHash = 31 * dirHash + character;
            }

            // Drawn before the INSERT so the same id can key the list rows written after it. An
            // id drawn for an insert that fails is not handed out again.
            long newDirId = System.Threading.Interlocked.Increment(ref lastDirId);

            // Parameters are bound by name, so the order of the Add calls below does not matter.
            // The readers, however, fetch columns by position from their own SELECT lists. Those
            // lists follow this column list from DisplayName through
            // ExtendedAttributeContentBasedName, then add ModTime, EntryId, ActionIfKnown and
            // DirId.
            using (var cmd = new SQLiteCommand("INSERT INTO DirSync (DirId, ObjectId, Dir, DirHash, ObjectName, ModTime, DisplayName, Status, HexHash, VersionName, Size, ContentType, SpecificHexHash, ImageHeight, ImageWidth, HasFakeJoinLuid, VendorFingerprint, ObjectUniqueImmutableTag, ObjectUniqueTag, SectionName, HasAppData, CreationTime, LastModified, LastModifierDisplayName, LastModifierEMailAddress, FileMetadataVersion, AppDataDisplayName, AppDataFileName, AppDataContentType, AppDataFileSize, ExtendedAttributesContentType, ExtendedAttributesInteropVersion, ExtendedAttributesContentPrimaryCategory, ExtendedAttributesContentCategories, ExtendedAttributesHasUniqueShortcutId, ExtendedAttributesRequiresNewUniqueShortcutId, ExtendedAttributesDocumentServer, ExtendedAttributesTargetFileExtension, ExtendedAttributesContentFilterName, ExtendedAttributesContentAttributes, ExtendedAttributesTargetMajorVersion, ExtendedAttributesForExchange, ExtendedAttributesCreationTime, ExtendedAttributesLastModificationTime, ExtendedAttributesLastModifierCompany, ExtendedAttributesLastModifierPersonalName, ExtendedAttributesLastModifierMailingAddress, ExtendedAttributesLastModifierLanguageTag, ExtendedAttributesLastModifierEMailAddress, ExtendedAttributesLastModifierWin32Sid, ExtendedAttributesLastModifierComputerName, ExtendedAttributesLastModifierUserName, ExtendedAttributesCreatorCompany, ExtendedAttributesCreatorPersonalName, ExtendedAttributesCreatorMailingAddress, ExtendedAttributesCreatorLanguageTag, ExtendedAttributesCreatorEMailAddress, ExtendedAttributesCreatorWin32Sid, ExtendedAttributesCreatorComputerName, ExtendedAttributesCreatorUserName, ExtendedAttributesCreatorLocalApplicationId, ExtendedAttributeIsDeleted, ModTimeNewText, ModifierTimeNewText, VersionNumberNew, ContentLengthNew, HydrationNew, RecycleBinItemLocationNew, RecycleBinItemOnlyUploadFromFileUriPartNew, RecycleBinItemTotalParentsPathComponentCountNew, LastSameParentPathComponentCountNew, NotMarkedNew, PinnedNew, MarkedForManualUploadNew, ExtendedAttributeContentBasedName, ModTimeNew, ModifierTimeNew, NotNullNew ) " +
                                                             " VALUES             (@DirId, @ObjectId, @Dir, @DirHash, @ObjectName, @ModTime, @DisplayName, @Status, @HexHash, @VersionName, @Size, @ContentType, @SpecificHexHash, @ImageHeight, @ImageWidth, @HasFakeJoinLuid, @VendorFingerprint, @ObjectUniqueImmutableTag, @ObjectUniqueTag, @SectionName, @HasAppData, @CreationTime, @LastModified, @LastModifierDisplayName, @LastModifierEMailAddress, @FileMetadataVersion, @AppDataDisplayName, @AppDataFileName, @AppDataContentType, @AppDataFileSize, @ExtendedAttributesContentType, @ExtendedAttributesInteropVersion, @ExtendedAttributesContentPrimaryCategory, @ExtendedAttributesContentCategories, @ExtendedAttributesHasUniqueShortcutId, @ExtendedAttributesRequiresNewUniqueShortcutId, @ExtendedAttributesDocumentServer, @ExtendedAttributesTargetFileExtension, @ExtendedAttributesContentFilterName, @ExtendedAttributesContentAttributes, @ExtendedAttributesTargetMajorVersion, @ExtendedAttributesForExchange, @ExtendedAttributesCreationTime, @ExtendedAttributesLastModificationTime, @ExtendedAttributesLastModifierCompany, @ExtendedAttributesLastModifierPersonalName, @ExtendedAttributesLastModifierMailingAddress, @ExtendedAttributesLastModifierLanguageTag, @ExtendedAttributesLastModifierEMailAddress, @ExtendedAttributesLastModifierWin32Sid, @ExtendedAttributesLastModifierComputerName, @ExtendedAttributesLastModifierUserName, @ExtendedAttributesCreatorCompany, @ExtendedAttributesCreatorPersonalName, @ExtendedAttributesCreatorMailingAddress, @ExtendedAttributesCreatorLanguageTag, @ExtendedAttributesCreatorEMailAddress, @ExtendedAttributesCreatorWin32Sid, @ExtendedAttributesCreatorComputerName, @ExtendedAttributesCreatorUserName, @ExtendedAttributesCreatorLocalApplicationId, @ExtendedAttributeIsDeleted, @ModTimeNewText, @ModifierTimeNewText, @VersionNumberNew, @ContentLengthNew, @HydrationNew, @RecycleBinItemLocationNew, @RecycleBinItemOnlyUploadFromFileUriPartNew, @RecycleBinItemTotalParentsPathComponentCountNew, @LastSameParentPathComponentCountNew, @NotMarkedNew, @PinnedNew, @MarkedForManualUploadNew, @ExtendedAttributeContentBasedName, @ModTimeNew, @ModifierTimeNew, @NotNullNew) ", connection))
            {
                // Each metadata member has a fixed column: Anniversary in DisplayName, Birthday in
                // Status, and so on in this order down to NativeBodyType. The readers undo the
                // pairing by position, so column 0 goes back into Anniversary. Moving a member to
                // another column needs the same change in every reader.
                cmd.Parameters.Add(new SQLiteParameter("@DisplayName", appData != null && appData.Anniversary != null ? appData.Anniversary : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@Status",      appData != null && appData.Birthday != null ? appData.Birthday : DBNull.Value));
                // For Categories, Children and Body only their existence is written here, as a
                // boolean. The lists of Categories and Children go to the list stores below, and
                // the members of Body get their own columns.
                cmd.Parameters.Add(new SQLiteParameter("@HexHash",     appData != null && appData.Categories != null));
                cmd.Parameters.Add(new SQLiteParameter("@VersionName", appData != null && appData.Children != null));
                // The Body flag lands in Size, which the readers fetch at index 4 to decide
                // whether to read indexes 5 to 10 at all.
                cmd.Parameters.Add(new SQLiteParameter("@Size",        appData != null && appData.Body != null));
                // A member of Body is written only when Body itself is present. Otherwise the column
                // gets DBNull.
                cmd.Parameters.Add(new SQLiteParameter("@ContentType", appData != null && appData.Body != null && appData.Body.Type != null ? appData.Body.Type : DBNull.Value));
                // The Body members go to ContentType, SpecificHexHash, ImageHeight, ImageWidth,
                // HasFakeJoinLuid and VendorFingerprint, in that order. These are reader indexes 5
                // to 10. A Body member that is null on its own also writes DBNull.
                cmd.Parameters.Add(new SQLiteParameter("@SpecificHexHash", appData != null && appData.Body != null && appData.Body.EstimatedDataSize != null ? appData.Body.EstimatedDataSize : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ImageHeight", appData != null && appData.Body != null && appData.Body.Truncated != null ? appData.Body.Truncated : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ImageWidth",  appData != null && appData.Body != null && appData.Body.Data != null ? appData.Body.Data : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@HasFakeJoinLuid", appData != null && appData.Body != null && appData.Body.Part != null ? appData.Body.Part : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@VendorFingerprint", appData != null && appData.Body != null && appData.Body.Preview != null ? appData.Body.Preview : DBNull.Value));
                // From here to NativeBodyType, every member writes DBNull when appData or the
                // member is null. The readers test IsDBNull before GetString, so those members
                // come back as null rather than as empty strings.
                cmd.Parameters.Add(new SQLiteParameter("@ObjectUniqueImmutableTag", appData != null && appData.AssistantName != null ? appData.AssistantName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectUniqueTag", appData != null && appData.AssistantPhoneNumber != null ? appData.AssistantPhoneNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@SectionName", appData != null && appData.Business2PhoneNumber != null ? appData.Business2PhoneNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@HasAppData", appData != null && appData.BusinessAddressCity != null ? appData.BusinessAddressCity : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@CreationTime", appData != null && appData.BusinessPhoneNumber != null ? appData.BusinessPhoneNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@LastModified", appData != null && appData.WebPage != null ? appData.WebPage : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@LastModifierDisplayName", appData != null && appData.BusinessAddressCountry != null ? appData.BusinessAddressCountry : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@LastModifierEMailAddress", appData != null && appData.Department != null ? appData.Department : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@FileMetadataVersion", appData != null && appData.Email1Address != null ? appData.Email1Address : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@AppDataDisplayName", appData != null && appData.Email2Address != null ? appData.Email2Address : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@AppDataFileName", appData != null && appData.Email3Address != null ? appData.Email3Address : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@AppDataContentType", appData != null && appData.BusinessFaxNumber != null ? appData.BusinessFaxNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@AppDataFileSize", appData != null && appData.FileAs != null ? appData.FileAs : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentType", appData != null && appData.Alias != null ? appData.Alias : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesInteropVersion", appData != null && appData.FirstName != null ? appData.FirstName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentPrimaryCategory", appData != null && appData.MiddleName != null ? appData.MiddleName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentCategories", appData != null && appData.HomeAddressCity != null ? appData.HomeAddressCity : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesHasUniqueShortcutId", appData != null && appData.HomeAddressCountry != null ? appData.HomeAddressCountry : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesRequiresNewUniqueShortcutId", appData != null && appData.HomeFaxNumber != null ? appData.HomeFaxNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesDocumentServer", appData != null && appData.HomePhoneNumber != null ? appData.HomePhoneNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesTargetFileExtension", appData != null && appData.Home2PhoneNumber != null ? appData.Home2PhoneNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentFilterName", appData != null && appData.HomeAddressPostalCode != null ? appData.HomeAddressPostalCode : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesContentAttributes", appData != null && appData.HomeAddressState != null ? appData.HomeAddressState : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesTargetMajorVersion", appData != null && appData.HomeAddressStreet != null ? appData.HomeAddressStreet : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesForExchange", appData != null && appData.MobilePhoneNumber != null ? appData.MobilePhoneNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreationTime", appData != null && appData.Suffix != null ? appData.Suffix : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModificationTime", appData != null && appData.CompanyName != null ? appData.CompanyName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierCompany", appData != null && appData.OtherAddressCity != null ? appData.OtherAddressCity : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierPersonalName", appData != null && appData.OtherAddressCountry != null ? appData.OtherAddressCountry : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierMailingAddress", appData != null && appData.CarPhoneNumber != null ? appData.CarPhoneNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierLanguageTag", appData != null && appData.OtherAddressPostalCode != null ? appData.OtherAddressPostalCode : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierEMailAddress", appData != null && appData.OtherAddressState != null ? appData.OtherAddressState : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierWin32Sid", appData != null && appData.OtherAddressStreet != null ? appData.OtherAddressStreet : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierComputerName", appData != null && appData.PagerNumber != null ? appData.PagerNumber : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesLastModifierUserName", appData != null && appData.Title != null ? appData.Title : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorCompany", appData != null && appData.BusinessAddressPostalCode != null ? appData.BusinessAddressPostalCode : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorPersonalName", appData != null && appData.LastName != null ? appData.LastName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorMailingAddress", appData != null && appData.Spouse != null ? appData.Spouse : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorLanguageTag", appData != null && appData.BusinessAddressState != null ? appData.BusinessAddressState : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorEMailAddress", appData != null && appData.BusinessAddressStreet != null ? appData.BusinessAddressStreet : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorWin32Sid", appData != null && appData.JobTitle != null ? appData.JobTitle : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorComputerName", appData != null && appData.YomiFirstName != null ? appData.YomiFirstName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorUserName", appData != null && appData.YomiLastName != null ? appData.YomiLastName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributesCreatorLocalApplicationId", appData != null && appData.YomiCompanyName != null ? appData.YomiCompanyName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributeIsDeleted", appData != null && appData.OfficeLocation != null ? appData.OfficeLocation : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ModTimeNewText", appData != null && appData.RadioPhoneNumber != null ? appData.RadioPhoneNumber : DBNull.Value));
                // Picture is stored like the other text members, as its value or DBNull, in
                // ModifierTimeNewText, which readers fetch at index 57.
                cmd.Parameters.Add(new SQLiteParameter("@ModifierTimeNewText", appData != null && appData.Picture != null ? appData.Picture : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@VersionNumberNew", appData != null && appData.CustomerId != null ? appData.CustomerId : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@ContentLengthNew", appData != null && appData.GovernmentId != null ? appData.GovernmentId : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@HydrationNew", appData != null && appData.IMAddress != null ? appData.IMAddress : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@RecycleBinItemLocationNew", appData != null && appData.IMAddress2 != null ? appData.IMAddress2 : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@RecycleBinItemOnlyUploadFromFileUriPartNew", appData != null && appData.IMAddress3 != null ? appData.IMAddress3 : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@RecycleBinItemTotalParentsPathComponentCountNew", appData != null && appData.ManagerName != null ? appData.ManagerName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@LastSameParentPathComponentCountNew", appData != null && appData.CompanyMainPhone != null ? appData.CompanyMainPhone : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@NotMarkedNew", appData != null && appData.AccountName != null ? appData.AccountName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@PinnedNew", appData != null && appData.NickName != null ? appData.NickName : DBNull.Value));
                cmd.Parameters.Add(new SQLiteParameter("@MarkedForManualUploadNew", appData != null && appData.MMS != null ? appData.MMS : DBNull.Value));
                // NativeBodyType goes into ExtendedAttributeContentBasedName. The readers fetch it
                // at index 68 as a long and cast it to uint?.
                cmd.Parameters.Add(new SQLiteParameter("@ExtendedAttributeContentBasedName", appData != null && appData.NativeBodyType != null ? appData.NativeBodyType : DBNull.Value));
                // ModTime is stored exactly as passed, with its sign. The delete, find and restore
                // methods later match against this value or its negation.
                cmd.Parameters.Add(new SQLiteParameter("@ModTime", modTime));
                cmd.Parameters.Add(new SQLiteParameter("@DirId", dirId));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));
                // DirHash and Dir are stored together, so the lookups that test both find this row
                // by the same dir text.
                cmd.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmd.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmd.Parameters.Add(new SQLiteParameter("@ObjectName", objectName));
                // NotNullNew is always written as false by this method.
                cmd.Parameters.Add(new SQLiteParameter("@NotNullNew", false));
                // The tick read above fills ModTimeNew, and the constant from above fills
                // ModifierTimeNew.
                cmd.Parameters.Add(new SQLiteParameter("@ModTimeNew", ticks));
                cmd.Parameters.Add(new SQLiteParameter("@ModifierTimeNew", modifierTime));

                cmd.Parameters.Add(new SQLiteParameter("@DirId", newDirId));

                // Runs before the list writes, so the list stores only ever receive the id of a row
                // that was inserted without throwing.
                int inserted = cmd.ExecuteNonQuery();

                // Categories reach the list store only when appData, Categories and its inner list
                // are all non-null. An empty inner list adds nothing, but the HexHash flag is
                // still true, so readers create an empty ContactCategories and query the store.
                // Duplicate strings are each passed to Insert in list order.
                if ( appData != null && appData.Categories != null && appData.Categories.Categories != null)
                {
                    foreach (string item in appData.Categories.Categories)
                    {
                        NoteAuthorData.Insert(item, newDirId);
                    }
                }

                // Children follow the same rule through SqliteDatabaseUtil.InsertDirPath, keyed by
                // the id drawn above.
                if (appData != null && appData.Children != null && appData.Children.Children != null)
                {
                    foreach (string item in appData.Children.Children)
                    {
                        SqliteDatabaseUtil.InsertDirPath(item, newDirId);
                    }
                }

                // The InsertA line prints the drawn id, objectName, the tick value, dir and the
                // dirId argument, so both ids appear in the log.
                Console.WriteLine(DateTime.Now.ToString() + "   " + GlobalModule.CurrentThreadId + "   " + "InsertA   " + newDirId.ToString() + "   " +       objectName + "   " +     ticks.ToString() + "   " + dir + "   " +      dirId.ToString());

                context.contentInsert.Done();

                // The result reflects only the DirSync insert. The list writes above are not
                // counted.
                return inserted > 0;
            }
        }

        /// <summary>
        /// Returns the ObjectId of a row matched by dir, its hash and DirId, with a ModTime test
        /// chosen by notEqual: false needs ModTime == modTime, true needs ModTime != modTime. With
        /// rows at 5 and -5 under one dir and DirId, modTime 5 with notEqual true finds the -5 row.
        /// Returns null when no row matches.
        /// </summary>
        static internal long? FindObjectId(DBIO context, string dir, long dirId, long modTime, bool notEqual)
        {
            // Bracketed on contentFindBySourcePath, which no other method here uses.
            context.contentFindBySourcePath.StartOrWait();

            long? objectId = null;

            string query;

            // The same hash loop as AddObject. A null dir throws at dir.Length before any SQL
            // runs.
            int dirHash = 0;
            for ( int length = dir.Length, index = 0; index < length; ++index )
            {
                int character = dir[index];
                dirHash = 31 * dirHash + character;
            }

            // The two queries differ only in = versus !=, so the four parameters below serve both.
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
                    // Only the first row is read. The query has no ORDER BY, so when several rows
                    // match, SQLite decides which ObjectId is returned.
                    if ( readers.Read() )
                    {
                        objectId = readers.GetInt64(0);
                    }
                }
            }

            context.contentFindBySourcePath.Done();

            return objectId;
        }

        /// <summary>
        /// Loads every row whose ModTimeNew equals modTimeNew into ManifestEntry entries. Returns
        /// an empty list when none match. Unlike the other readers, it takes no context and opens
        /// no bracket.
        /// </summary>
        static internal List<ManifestEntry> GetByModTimeNew(long modTimeNew)
        {
            List<ManifestEntry> entries = new List<ManifestEntry>();

            // This column list is shared by all four readers. Positions 0 to 68 hold the metadata
            // in AddObject's order, followed by 69 ModTime, 70 EntryId, 71 ActionIfKnown and 72
            // DirId. Adding or removing a column shifts every later index, so this text and the
            // index numbers below must change together.
            using (var cmdSelect = new SQLiteCommand("SELECT DisplayName, Status, HexHash, VersionName, Size, ContentType, SpecificHexHash, ImageHeight, ImageWidth, HasFakeJoinLuid, VendorFingerprint, ObjectUniqueImmutableTag, ObjectUniqueTag, SectionName, HasAppData, CreationTime, LastModified, LastModifierDisplayName, LastModifierEMailAddress, FileMetadataVersion, AppDataDisplayName, AppDataFileName, AppDataContentType, AppDataFileSize, ExtendedAttributesContentType, ExtendedAttributesInteropVersion, ExtendedAttributesContentPrimaryCategory, ExtendedAttributesContentCategories, ExtendedAttributesHasUniqueShortcutId, ExtendedAttributesRequiresNewUniqueShortcutId, ExtendedAttributesDocumentServer, ExtendedAttributesTargetFileExtension, ExtendedAttributesContentFilterName, ExtendedAttributesContentAttributes, ExtendedAttributesTargetMajorVersion, ExtendedAttributesForExchange, ExtendedAttributesCreationTime, ExtendedAttributesLastModificationTime, ExtendedAttributesLastModifierCompany, ExtendedAttributesLastModifierPersonalName, ExtendedAttributesLastModifierMailingAddress, ExtendedAttributesLastModifierLanguageTag, ExtendedAttributesLastModifierEMailAddress, ExtendedAttributesLastModifierWin32Sid, ExtendedAttributesLastModifierComputerName, ExtendedAttributesLastModifierUserName, ExtendedAttributesCreatorCompany, ExtendedAttributesCreatorPersonalName, ExtendedAttributesCreatorMailingAddress, ExtendedAttributesCreatorLanguageTag, ExtendedAttributesCreatorEMailAddress, ExtendedAttributesCreatorWin32Sid, ExtendedAttributesCreatorComputerName, ExtendedAttributesCreatorUserName, ExtendedAttributesCreatorLocalApplicationId, ExtendedAttributeIsDeleted, ModTimeNewText, ModifierTimeNewText, VersionNumberNew, ContentLengthNew, HydrationNew, RecycleBinItemLocationNew, RecycleBinItemOnlyUploadFromFileUriPartNew, RecycleBinItemTotalParentsPathComponentCountNew, LastSameParentPathComponentCountNew, NotMarkedNew, PinnedNew, MarkedForManualUploadNew, ExtendedAttributeContentBasedName, ModTime, EntryId, ActionIfKnown, DirId FROM DirSync WHERE ModTimeNew = @ModTimeNew", connection))
            {
                // Compared against ModTimeNew, which AddObject fills with the UTC tick count at
                // insert time.
                cmdSelect.Parameters.Add(new SQLiteParameter("@ModTimeNew", modTimeNew));

                using (var reader = cmdSelect.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        {

                            // A fresh ContactApplicationData per row, so entries never share
                            // metadata objects.
                            ContactApplicationData appData = new ContactApplicationData();

                            ManifestEntry entry = new ManifestEntry();
                            entry.appData = appData;

                            // Text columns map SQL NULL to null through IsDBNull, so GetString
                            // only ever sees non-NULL values.
                            appData.Anniversary = reader.IsDBNull(0) ? null : reader.GetString(0);
                            appData.Birthday = reader.IsDBNull(1) ? null : reader.GetString(1);

                            // Categories, Children and Body are created only when their flag column
                            // is true. A false flag leaves them null.
                            if ( reader.GetBoolean(2) )
                            {
                                appData.Categories = new ContactCategories();
                            }

                            if ( reader.GetBoolean(3) )
                            {
                                appData.Children = new ContactChildren();
                            }

                            if ( reader.GetBoolean(4) )
                            {
                                appData.Body = new MessageBody();

                                // The members of Body are read only inside this branch and stay
                                // unset when Body is absent.
                                appData.Body.Type = !reader.IsDBNull(5) ? (uint?) reader.GetInt64(5) : null;
                                appData.Body.EstimatedDataSize = !reader.IsDBNull(6) ? (uint?) reader.GetInt64(6) : null;
                                // Index 7 is read as an int: any nonzero value gives true and 0
                                // gives false, so a stored 1 becomes Truncated = true. Indexes 5,
                                // 6 and 9 are read as long and cast to uint?.
                                appData.Body.Truncated = !reader.IsDBNull(7) ? (reader.GetInt32(7) != 0) : null;
                                appData.Body.Data = !reader.IsDBNull(8) ? reader.GetString(8) : null;
                                appData.Body.Part = !reader.IsDBNull(9) ? (uint?) reader.GetInt64(9) : null;
                                appData.Body.Preview = !reader.IsDBNull(10) ? reader.GetString(10) : null;
                            }

                            appData.AssistantName = reader.IsDBNull(11) ? null : reader.GetString(11);
                            appData.AssistantPhoneNumber = reader.IsDBNull(12) ? null : reader.GetString(12);
                            appData.Business2PhoneNumber = reader.IsDBNull(13) ? null : reader.GetString(13);
                            appData.BusinessAddressCity = reader.IsDBNull(14) ? null : reader.GetString(14);
                            appData.BusinessPhoneNumber = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.WebPage = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.BusinessAddressCountry = reader.IsDBNull(17) ? null : reader.GetString(17);
                            appData.Department = reader.IsDBNull(18) ? null : reader.GetString(18);
                            appData.Email1Address = reader.IsDBNull(19) ? null : reader.GetString(19);
                            appData.Email2Address = reader.IsDBNull(20) ? null : reader.GetString(20);
                            appData.Email3Address = reader.IsDBNull(21) ? null : reader.GetString(21);
                            appData.BusinessFaxNumber = reader.IsDBNull(22) ? null : reader.GetString(22);
                            appData.FileAs = reader.IsDBNull(23) ? null : reader.GetString(23);
                            appData.Alias = reader.IsDBNull(24) ? null : reader.GetString(24);
                            appData.FirstName = reader.IsDBNull(25) ? null : reader.GetString(25);
                            appData.MiddleName = reader.IsDBNull(26) ? null : reader.GetString(26);
                            appData.HomeAddressCity = reader.IsDBNull(27) ? null : reader.GetString(27);
                            appData.HomeAddressCountry = reader.IsDBNull(28) ? null : reader.GetString(28);
                            appData.HomeFaxNumber = reader.IsDBNull(29) ? null : reader.GetString(29);
                            appData.HomePhoneNumber = reader.IsDBNull(30) ? null : reader.GetString(30);
                            appData.Home2PhoneNumber = reader.IsDBNull(31) ? null : reader.GetString(31);
                            appData.HomeAddressPostalCode = reader.IsDBNull(32) ? null : reader.GetString(32);
                            appData.HomeAddressState = reader.IsDBNull(33) ? null : reader.GetString(33);
                            appData.HomeAddressStreet = reader.IsDBNull(34) ? null : reader.GetString(34);
                            appData.MobilePhoneNumber = reader.IsDBNull(35) ? null : reader.GetString(35);
                            appData.Suffix = reader.IsDBNull(36) ? null : reader.GetString(36);
                            appData.CompanyName = reader.IsDBNull(37) ? null : reader.GetString(37);
                            appData.OtherAddressCity = reader.IsDBNull(38) ? null : reader.GetString(38);
                            appData.OtherAddressCountry = reader.IsDBNull(39) ? null : reader.GetString(39);
                            appData.CarPhoneNumber = reader.IsDBNull(40) ? null : reader.GetString(40);
                            appData.OtherAddressPostalCode = reader.IsDBNull(41) ? null : reader.GetString(41);
                            appData.OtherAddressState = reader.IsDBNull(42) ? null : reader.GetString(42);
                            appData.OtherAddressStreet = reader.IsDBNull(43) ? null : reader.GetString(43);
                            appData.PagerNumber = reader.IsDBNull(44) ? null : reader.GetString(44);
                            appData.Title = reader.IsDBNull(45) ? null : reader.GetString(45);
                            appData.BusinessAddressPostalCode = reader.IsDBNull(46) ? null : reader.GetString(46);
                            appData.LastName = reader.IsDBNull(47) ? null : reader.GetString(47);
                            appData.Spouse = reader.IsDBNull(48) ? null : reader.GetString(48);
                            appData.BusinessAddressState = reader.IsDBNull(49) ? null : reader.GetString(49);
                            appData.BusinessAddressStreet = reader.IsDBNull(50) ? null : reader.GetString(50);
                            appData.JobTitle = reader.IsDBNull(51) ? null : reader.GetString(51);
                            appData.YomiFirstName = reader.IsDBNull(52) ? null : reader.GetString(52);
                            appData.YomiLastName = reader.IsDBNull(53) ? null : reader.GetString(53);
                            appData.YomiCompanyName = reader.IsDBNull(54) ? null : reader.GetString(54);
                            appData.OfficeLocation = reader.IsDBNull(55) ? null : reader.GetString(55);
                            appData.RadioPhoneNumber = reader.IsDBNull(56) ? null : reader.GetString(56);
                            appData.Picture = reader.IsDBNull(57) ? null : reader.GetString(57);
                            appData.CustomerId = reader.IsDBNull(58) ? null : reader.GetString(58);
                            appData.GovernmentId = reader.IsDBNull(59) ? null : reader.GetString(59);
                            appData.IMAddress = reader.IsDBNull(60) ? null : reader.GetString(60);
                            appData.IMAddress2 = reader.IsDBNull(61) ? null : reader.GetString(61);
                            appData.IMAddress3 = reader.IsDBNull(62) ? null : reader.GetString(62);
                            appData.ManagerName = reader.IsDBNull(63) ? null : reader.GetString(63);
                            appData.CompanyMainPhone = reader.IsDBNull(64) ? null : reader.GetString(64);
                            appData.AccountName = reader.IsDBNull(65) ? null : reader.GetString(65);
                            appData.NickName = reader.IsDBNull(66) ? null : reader.GetString(66);
                            appData.MMS = reader.IsDBNull(67) ? null : reader.GetString(67);

                            // Index 68 comes back as a long cast to uint?, or null for SQL NULL,
                            // mirroring how AddObject stored NativeBodyType.
                            appData.NativeBodyType = !reader.IsDBNull(68) ? (uint?) reader.GetInt64(68) : null;

                            // ModTime is read with its stored sign, so a row holding a negated
                            // time yields a negative entry.ModTime.
                            entry.ModTime = reader.GetInt64(69);

                            // EntryId and ActionIfKnown are read with GetString and no IsDBNull
                            // check, unlike the metadata columns.
                            entry.EntryId = reader.GetString(70);

                            entry.ActionIfKnown = reader.GetString(71);

                            // The row's DirId becomes IdIfKnown and is also the key under which
                            // AddObject wrote this row's lists.
                            long rowId = reader.GetInt64(72);

                            entry.IdIfKnown = rowId;

                            // Lists are fetched only for the objects created above, so an absent
                            // Categories or Children costs no extra query.
                            if ( appData != null && appData.Categories != null )
                            {
                                // The list query runs while the outer reader is still open on the
                                // same connection, once per row whose Categories flag is set.
                                appData.Categories.Categories = NoteAuthorData.SelectNoteAuthors(rowId);
                            }

                            if ( appData != null && appData.Children != null )
                            {
                                // Children are fetched from SqliteDatabaseUtil by the same DirId,
                                // again only when the flag created the object above.
                                appData.Children.Children = SqliteDatabaseUtil.GetDirpathsByCompilePF(rowId);
                            }

                            // Entries keep the reader's row order, which the query leaves
                            // unspecified. With no match the list is returned empty.
                            entries.Add(entry);
                        }
                    }
                }
            }

            return entries;
        }

        /// <summary>
        /// Returns the rows in dir that carry exactly modTime but belong to a different object, so
        /// the object passed in is left out. If objects 1 and 2 both sit in "x" at ModTime 9,
        /// GetOthersInDir(ctx, "x", 9, 1) returns only object 2's row. A negated ModTime on another
        /// row does not match.
        /// </summary>
        static internal List<ManifestEntry> GetOthersInDir(DBIO context, string dir, long modTime, long objectId)
        {
            // Bracketed on contentActiveDirTreeBySource for the whole read, the list queries
            // included.
            context.contentActiveDirTreeBySource.StartOrWait();

            List<ManifestEntry> entries = new List<ManifestEntry>();

            // The same hash loop as AddObject, so the DirHash test matches rows that AddObject
            // wrote for this dir.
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
                // ObjectId is used only in a != test. It excludes rows of that object and leaves
                // all others at this dir and time.
                cmdSelect.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));

                using (var reader = cmdSelect.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        {

                            ContactApplicationData appData = new ContactApplicationData();

                            ManifestEntry entry = new ManifestEntry();
                            entry.appData = appData;

                            appData.Anniversary = reader.IsDBNull(0) ? null : reader.GetString(0);
                            appData.Birthday = reader.IsDBNull(1) ? null : reader.GetString(1);

                            // As in GetByModTimeNew: Categories, Children and Body exist only when
                            // their flag column is true.
                            if ( reader.GetBoolean(2) )
                            {
                                appData.Categories = new ContactCategories();
                            }

                            if ( reader.GetBoolean(3) )
                            {
                                appData.Children = new ContactChildren();
                            }

                            if ( reader.GetBoolean(4) )
                            {
                                appData.Body = new MessageBody();

                                // Indexes 5 to 10 are read only inside this branch. When the Size
                                // flag is false, Body stays null, whatever those columns hold.
                                appData.Body.Type = !reader.IsDBNull(5) ? (uint?) reader.GetInt64(5) : null;
                                appData.Body.EstimatedDataSize = !reader.IsDBNull(6) ? (uint?) reader.GetInt64(6) : null;
                                appData.Body.Truncated = !reader.IsDBNull(7) ? (reader.GetInt32(7) != 0) : null;
                                appData.Body.Data = !reader.IsDBNull(8) ? reader.GetString(8) : null;
                                appData.Body.Part = !reader.IsDBNull(9) ? (uint?) reader.GetInt64(9) : null;
                                appData.Body.Preview = !reader.IsDBNull(10) ? reader.GetString(10) : null;
                            }

                            appData.AssistantName = reader.IsDBNull(11) ? null : reader.GetString(11);
                            appData.AssistantPhoneNumber = reader.IsDBNull(12) ? null : reader.GetString(12);
                            appData.Business2PhoneNumber = reader.IsDBNull(13) ? null : reader.GetString(13);
                            appData.BusinessAddressCity = reader.IsDBNull(14) ? null : reader.GetString(14);
                            appData.BusinessPhoneNumber = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.WebPage = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.BusinessAddressCountry = reader.IsDBNull(17) ? null : reader.GetString(17);
                            appData.Department = reader.IsDBNull(18) ? null : reader.GetString(18);
                            appData.Email1Address = reader.IsDBNull(19) ? null : reader.GetString(19);
                            appData.Email2Address = reader.IsDBNull(20) ? null : reader.GetString(20);
                            appData.Email3Address = reader.IsDBNull(21) ? null : reader.GetString(21);
                            appData.BusinessFaxNumber = reader.IsDBNull(22) ? null : reader.GetString(22);
                            appData.FileAs = reader.IsDBNull(23) ? null : reader.GetString(23);
                            appData.Alias = reader.IsDBNull(24) ? null : reader.GetString(24);
                            appData.FirstName = reader.IsDBNull(25) ? null : reader.GetString(25);
                            appData.MiddleName = reader.IsDBNull(26) ? null : reader.GetString(26);
                            appData.HomeAddressCity = reader.IsDBNull(27) ? null : reader.GetString(27);
                            appData.HomeAddressCountry = reader.IsDBNull(28) ? null : reader.GetString(28);
                            appData.HomeFaxNumber = reader.IsDBNull(29) ? null : reader.GetString(29);
                            appData.HomePhoneNumber = reader.IsDBNull(30) ? null : reader.GetString(30);
                            appData.Home2PhoneNumber = reader.IsDBNull(31) ? null : reader.GetString(31);
                            appData.HomeAddressPostalCode = reader.IsDBNull(32) ? null : reader.GetString(32);
                            appData.HomeAddressState = reader.IsDBNull(33) ? null : reader.GetString(33);
                            appData.HomeAddressStreet = reader.IsDBNull(34) ? null : reader.GetString(34);
                            appData.MobilePhoneNumber = reader.IsDBNull(35) ? null : reader.GetString(35);
                            appData.Suffix = reader.IsDBNull(36) ? null : reader.GetString(36);
                            appData.CompanyName = reader.IsDBNull(37) ? null : reader.GetString(37);
                            appData.OtherAddressCity = reader.IsDBNull(38) ? null : reader.GetString(38);
                            appData.OtherAddressCountry = reader.IsDBNull(39) ? null : reader.GetString(39);
                            appData.CarPhoneNumber = reader.IsDBNull(40) ? null : reader.GetString(40);
                            appData.OtherAddressPostalCode = reader.IsDBNull(41) ? null : reader.GetString(41);
                            appData.OtherAddressState = reader.IsDBNull(42) ? null : reader.GetString(42);
                            appData.OtherAddressStreet = reader.IsDBNull(43) ? null : reader.GetString(43);
                            appData.PagerNumber = reader.IsDBNull(44) ? null : reader.GetString(44);
                            appData.Title = reader.IsDBNull(45) ? null : reader.GetString(45);
                            appData.BusinessAddressPostalCode = reader.IsDBNull(46) ? null : reader.GetString(46);
                            appData.LastName = reader.IsDBNull(47) ? null : reader.GetString(47);
                            appData.Spouse = reader.IsDBNull(48) ? null : reader.GetString(48);
                            appData.BusinessAddressState = reader.IsDBNull(49) ? null : reader.GetString(49);
                            appData.BusinessAddressStreet = reader.IsDBNull(50) ? null : reader.GetString(50);
                            appData.JobTitle = reader.IsDBNull(51) ? null : reader.GetString(51);
                            appData.YomiFirstName = reader.IsDBNull(52) ? null : reader.GetString(52);
                            appData.YomiLastName = reader.IsDBNull(53) ? null : reader.GetString(53);
                            appData.YomiCompanyName = reader.IsDBNull(54) ? null : reader.GetString(54);
                            appData.OfficeLocation = reader.IsDBNull(55) ? null : reader.GetString(55);
                            appData.RadioPhoneNumber = reader.IsDBNull(56) ? null : reader.GetString(56);
                            appData.Picture = reader.IsDBNull(57) ? null : reader.GetString(57);
                            appData.CustomerId = reader.IsDBNull(58) ? null : reader.GetString(58);
                            appData.GovernmentId = reader.IsDBNull(59) ? null : reader.GetString(59);
                            appData.IMAddress = reader.IsDBNull(60) ? null : reader.GetString(60);
                            appData.IMAddress2 = reader.IsDBNull(61) ? null : reader.GetString(61);
                            appData.IMAddress3 = reader.IsDBNull(62) ? null : reader.GetString(62);
                            appData.ManagerName = reader.IsDBNull(63) ? null : reader.GetString(63);
                            appData.CompanyMainPhone = reader.IsDBNull(64) ? null : reader.GetString(64);
                            appData.AccountName = reader.IsDBNull(65) ? null : reader.GetString(65);
                            appData.NickName = reader.IsDBNull(66) ? null : reader.GetString(66);
                            appData.MMS = reader.IsDBNull(67) ? null : reader.GetString(67);

                            appData.NativeBodyType = !reader.IsDBNull(68) ? (uint?) reader.GetInt64(68) : null;

                            // Every entry here has ModTime equal to the modTime argument, because
                            // the WHERE clause fixes it.
                            entry.ModTime = reader.GetInt64(69);

                            entry.EntryId = reader.GetString(70);

                            entry.ActionIfKnown = reader.GetString(71);

                            long rowId = reader.GetInt64(72);

                            // DirId from index 72 is both the entry's IdIfKnown and the key for
                            // the two list fetches below.
                            entry.IdIfKnown = rowId;

                            if ( appData != null && appData.Categories != null )
                            {
                                // NoteAuthorData is queried per row while the outer reader is
                                // still open on the shared connection.
                                appData.Categories.Categories = NoteAuthorData.SelectNoteAuthors(rowId);
                            }

                            if ( appData != null && appData.Children != null )
                            {
                                appData.Children.Children = SqliteDatabaseUtil.GetDirpathsByCompilePF(rowId);
                            }

                            // Rows are collected in reader order. An empty list means no other
                            // object at this dir and time.
                            entries.Add(entry);
                        }
                    }
                }
            }

            // Closed only after every row, including its lists, has been read.
            context.contentActiveDirTreeBySource.Done();

            return entries;
        }

        /// <summary>
        /// Returns every row matching dirId, objectId and dir. It returns a list because those keys
        /// are not required to be unique. ModTime does not filter, so rows with a negated time are
        /// included and come back with a negative entry.ModTime.
        /// </summary>
        static internal List<ManifestEntry> GetObject(DBIO context, long dirId, long objectId, string dir)
        {
            // Bracketed on contentGetChangedContents, which closes only after every row and its
            // lists are read.
            context.contentGetChangedContents.StartOrWait();

            List<ManifestEntry> entries = new List<ManifestEntry>();

            // The dir is hashed as in the other methods.
            int dirHash = 0;
            // The same hash loop as DeleteObject, so "Aa" and "BB" share DirHash 2112 and the Dir
            // comparison keeps them apart.
            for ( int length = dir.Length, index = 0; index < length; ++index )
            {
                int character = dir[index];
                dirHash = 31 * dirHash + character;
            }

            using (var cmdSelect = new SQLiteCommand("SELECT DisplayName, Status, HexHash, VersionName, Size, ContentType, SpecificHexHash, ImageHeight, ImageWidth, HasFakeJoinLuid, VendorFingerprint, ObjectUniqueImmutableTag, ObjectUniqueTag, SectionName, HasAppData, CreationTime, LastModified, LastModifierDisplayName, LastModifierEMailAddress, FileMetadataVersion, AppDataDisplayName, AppDataFileName, AppDataContentType, AppDataFileSize, ExtendedAttributesContentType, ExtendedAttributesInteropVersion, ExtendedAttributesContentPrimaryCategory, ExtendedAttributesContentCategories, ExtendedAttributesHasUniqueShortcutId, ExtendedAttributesRequiresNewUniqueShortcutId, ExtendedAttributesDocumentServer, ExtendedAttributesTargetFileExtension, ExtendedAttributesContentFilterName, ExtendedAttributesContentAttributes, ExtendedAttributesTargetMajorVersion, ExtendedAttributesForExchange, ExtendedAttributesCreationTime, ExtendedAttributesLastModificationTime, ExtendedAttributesLastModifierCompany, ExtendedAttributesLastModifierPersonalName, ExtendedAttributesLastModifierMailingAddress, ExtendedAttributesLastModifierLanguageTag, ExtendedAttributesLastModifierEMailAddress, ExtendedAttributesLastModifierWin32Sid, ExtendedAttributesLastModifierComputerName, ExtendedAttributesLastModifierUserName, ExtendedAttributesCreatorCompany, ExtendedAttributesCreatorPersonalName, ExtendedAttributesCreatorMailingAddress, ExtendedAttributesCreatorLanguageTag, ExtendedAttributesCreatorEMailAddress, ExtendedAttributesCreatorWin32Sid, ExtendedAttributesCreatorComputerName, ExtendedAttributesCreatorUserName, ExtendedAttributesCreatorLocalApplicationId, ExtendedAttributeIsDeleted, ModTimeNewText, ModifierTimeNewText, VersionNumberNew, ContentLengthNew, HydrationNew, RecycleBinItemLocationNew, RecycleBinItemOnlyUploadFromFileUriPartNew, RecycleBinItemTotalParentsPathComponentCountNew, LastSameParentPathComponentCountNew, NotMarkedNew, PinnedNew, MarkedForManualUploadNew, ExtendedAttributeContentBasedName, ModTime, EntryId, ActionIfKnown, DirId FROM DirSync WHERE DirHash = @DirHash AND Dir = @Dir AND DirId = @DirId AND ObjectId = @ObjectId", connection))
            {
                // The Add order differs from the order in the WHERE clause. Binding is by name, so
                // it has no effect.
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirId", dirId));
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));
                cmdSelect.Parameters.Add(new SQLiteParameter("@Dir", dir));
                cmdSelect.Parameters.Add(new SQLiteParameter("@ObjectId", objectId));

                using (var reader = cmdSelect.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        {

                            ContactApplicationData appData = new ContactApplicationData();

                            ManifestEntry entry = new ManifestEntry();
                            entry.appData = appData;

                            appData.Anniversary = reader.IsDBNull(0) ? null : reader.GetString(0);
                            appData.Birthday = reader.IsDBNull(1) ? null : reader.GetString(1);

                            // The same flag-driven construction as the other readers: columns 2, 3
                            // and 4 decide whether Categories, Children and Body exist.
                            if (reader.GetBoolean(2))
                            {
                                appData.Categories = new ContactCategories();
                            }

                            if (reader.GetBoolean(3))
                            {
                                appData.Children = new ContactChildren();
                            }

                            if (reader.GetBoolean(4))
                            {
                                appData.Body = new MessageBody();

                                appData.Body.Type = !reader.IsDBNull(5) ? (uint?)reader.GetInt64(5) : null;
                                appData.Body.EstimatedDataSize = !reader.IsDBNull(6) ? (uint?)reader.GetInt64(6) : null;
                                // Truncated is rebuilt from an integer column: nonzero gives true,
                                // 0 gives false, and NULL gives null.
                                appData.Body.Truncated = !reader.IsDBNull(7) ? (reader.GetInt32(7) != 0) : null;
                                appData.Body.Data = !reader.IsDBNull(8) ? reader.GetString(8) : null;
                                appData.Body.Part = !reader.IsDBNull(9) ? (uint?)reader.GetInt64(9) : null;
                                appData.Body.Preview = !reader.IsDBNull(10) ? reader.GetString(10) : null;
                            }

                            appData.AssistantName = reader.IsDBNull(11) ? null : reader.GetString(11);
                            appData.AssistantPhoneNumber = reader.IsDBNull(12) ? null : reader.GetString(12);
                            appData.Business2PhoneNumber = reader.IsDBNull(13) ? null : reader.GetString(13);
                            appData.BusinessAddressCity = reader.IsDBNull(14) ? null : reader.GetString(14);
                            appData.BusinessPhoneNumber = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.WebPage = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.BusinessAddressCountry = reader.IsDBNull(17) ? null : reader.GetString(17);
                            appData.Department = reader.IsDBNull(18) ? null : reader.GetString(18);
                            appData.Email1Address = reader.IsDBNull(19) ? null : reader.GetString(19);
                            appData.Email2Address = reader.IsDBNull(20) ? null : reader.GetString(20);
                            appData.Email3Address = reader.IsDBNull(21) ? null : reader.GetString(21);
                            appData.BusinessFaxNumber = reader.IsDBNull(22) ? null : reader.GetString(22);
                            appData.FileAs = reader.IsDBNull(23) ? null : reader.GetString(23);
                            appData.Alias = reader.IsDBNull(24) ? null : reader.GetString(24);
                            appData.FirstName = reader.IsDBNull(25) ? null : reader.GetString(25);
                            appData.MiddleName = reader.IsDBNull(26) ? null : reader.GetString(26);
                            appData.HomeAddressCity = reader.IsDBNull(27) ? null : reader.GetString(27);
                            appData.HomeAddressCountry = reader.IsDBNull(28) ? null : reader.GetString(28);
                            appData.HomeFaxNumber = reader.IsDBNull(29) ? null : reader.GetString(29);
                            appData.HomePhoneNumber = reader.IsDBNull(30) ? null : reader.GetString(30);
                            appData.Home2PhoneNumber = reader.IsDBNull(31) ? null : reader.GetString(31);
                            appData.HomeAddressPostalCode = reader.IsDBNull(32) ? null : reader.GetString(32);
                            appData.HomeAddressState = reader.IsDBNull(33) ? null : reader.GetString(33);
                            appData.HomeAddressStreet = reader.IsDBNull(34) ? null : reader.GetString(34);
                            appData.MobilePhoneNumber = reader.IsDBNull(35) ? null : reader.GetString(35);
                            appData.Suffix = reader.IsDBNull(36) ? null : reader.GetString(36);
                            appData.CompanyName = reader.IsDBNull(37) ? null : reader.GetString(37);
                            appData.OtherAddressCity = reader.IsDBNull(38) ? null : reader.GetString(38);
                            appData.OtherAddressCountry = reader.IsDBNull(39) ? null : reader.GetString(39);
                            appData.CarPhoneNumber = reader.IsDBNull(40) ? null : reader.GetString(40);
                            appData.OtherAddressPostalCode = reader.IsDBNull(41) ? null : reader.GetString(41);
                            appData.OtherAddressState = reader.IsDBNull(42) ? null : reader.GetString(42);
                            appData.OtherAddressStreet = reader.IsDBNull(43) ? null : reader.GetString(43);
                            appData.PagerNumber = reader.IsDBNull(44) ? null : reader.GetString(44);
                            appData.Title = reader.IsDBNull(45) ? null : reader.GetString(45);
                            appData.BusinessAddressPostalCode = reader.IsDBNull(46) ? null : reader.GetString(46);
                            appData.LastName = reader.IsDBNull(47) ? null : reader.GetString(47);
                            appData.Spouse = reader.IsDBNull(48) ? null : reader.GetString(48);
                            appData.BusinessAddressState = reader.IsDBNull(49) ? null : reader.GetString(49);
                            appData.BusinessAddressStreet = reader.IsDBNull(50) ? null : reader.GetString(50);
                            appData.JobTitle = reader.IsDBNull(51) ? null : reader.GetString(51);
                            appData.YomiFirstName = reader.IsDBNull(52) ? null : reader.GetString(52);
                            appData.YomiLastName = reader.IsDBNull(53) ? null : reader.GetString(53);
                            appData.YomiCompanyName = reader.IsDBNull(54) ? null : reader.GetString(54);
                            appData.OfficeLocation = reader.IsDBNull(55) ? null : reader.GetString(55);
                            appData.RadioPhoneNumber = reader.IsDBNull(56) ? null : reader.GetString(56);
                            appData.Picture = reader.IsDBNull(57) ? null : reader.GetString(57);
                            appData.CustomerId = reader.IsDBNull(58) ? null : reader.GetString(58);
                            appData.GovernmentId = reader.IsDBNull(59) ? null : reader.GetString(59);
                            appData.IMAddress = reader.IsDBNull(60) ? null : reader.GetString(60);
                            appData.IMAddress2 = reader.IsDBNull(61) ? null : reader.GetString(61);
                            appData.IMAddress3 = reader.IsDBNull(62) ? null : reader.GetString(62);
                            appData.ManagerName = reader.IsDBNull(63) ? null : reader.GetString(63);
                            appData.CompanyMainPhone = reader.IsDBNull(64) ? null : reader.GetString(64);
                            appData.AccountName = reader.IsDBNull(65) ? null : reader.GetString(65);
                            appData.NickName = reader.IsDBNull(66) ? null : reader.GetString(66);
                            appData.MMS = reader.IsDBNull(67) ? null : reader.GetString(67);

                            appData.NativeBodyType = !reader.IsDBNull(68) ? (uint?)reader.GetInt64(68) : null;

                            // May be negative here, since the query does not filter on the sign of
                            // ModTime.
                            entry.ModTime = reader.GetInt64(69);

                            entry.EntryId = reader.GetString(70);

                            entry.ActionIfKnown = reader.GetString(71);

                            long rowId = reader.GetInt64(72);

                            // Equals the dirId argument for every entry, because the WHERE clause
                            // fixes DirId.
                            entry.IdIfKnown = rowId;

                            if (appData != null && appData.Categories != null)
                            {
                                // Fetched only when the Categories flag was true, so a row written
                                // with a null appData costs no list query.
                                appData.Categories.Categories = NoteAuthorData.SelectNoteAuthors(rowId);
                            }

                            if (appData != null && appData.Children != null)
                            {
                                appData.Children.Children = SqliteDatabaseUtil.GetDirpathsByCompilePF(rowId);
                            }

                            // Each row adds one entry with its own ContactApplicationData, which
                            // is never shared between entries.
                            entries.Add(entry);
                        }
                    }
                }
            }

            context.contentGetChangedContents.Done();

            return entries;
        }

        /// <summary>
        /// Returns rows by DirId and a hash the caller supplies as a long. No Dir text is compared,
        /// so the caller must compute the hash with the same 31 * h + c loop. For "ab" that is
        /// 3105, and the stored int widens to the same long. Two dirs whose hashes collide under
        /// one DirId both match.
        /// </summary>
        static internal List<ManifestEntry> GetByDirId(DBIO context, long dirId, long dirHash)
        {
            // Bracketed on contentGetActiveByHash for the full read, the list queries included.
            context.contentGetActiveByHash.StartOrWait();

            List<ManifestEntry> entries = new List<ManifestEntry>();

            using (var cmdSelect = new SQLiteCommand("SELECT DisplayName, Status, HexHash, VersionName, Size, ContentType, SpecificHexHash, ImageHeight, ImageWidth, HasFakeJoinLuid, VendorFingerprint, ObjectUniqueImmutableTag, ObjectUniqueTag, SectionName, HasAppData, CreationTime, LastModified, LastModifierDisplayName, LastModifierEMailAddress, FileMetadataVersion, AppDataDisplayName, AppDataFileName, AppDataContentType, AppDataFileSize, ExtendedAttributesContentType, ExtendedAttributesInteropVersion, ExtendedAttributesContentPrimaryCategory, ExtendedAttributesContentCategories, ExtendedAttributesHasUniqueShortcutId, ExtendedAttributesRequiresNewUniqueShortcutId, ExtendedAttributesDocumentServer, ExtendedAttributesTargetFileExtension, ExtendedAttributesContentFilterName, ExtendedAttributesContentAttributes, ExtendedAttributesTargetMajorVersion, ExtendedAttributesForExchange, ExtendedAttributesCreationTime, ExtendedAttributesLastModificationTime, ExtendedAttributesLastModifierCompany, ExtendedAttributesLastModifierPersonalName, ExtendedAttributesLastModifierMailingAddress, ExtendedAttributesLastModifierLanguageTag, ExtendedAttributesLastModifierEMailAddress, ExtendedAttributesLastModifierWin32Sid, ExtendedAttributesLastModifierComputerName, ExtendedAttributesLastModifierUserName, ExtendedAttributesCreatorCompany, ExtendedAttributesCreatorPersonalName, ExtendedAttributesCreatorMailingAddress, ExtendedAttributesCreatorLanguageTag, ExtendedAttributesCreatorEMailAddress, ExtendedAttributesCreatorWin32Sid, ExtendedAttributesCreatorComputerName, ExtendedAttributesCreatorUserName, ExtendedAttributesCreatorLocalApplicationId, ExtendedAttributeIsDeleted, ModTimeNewText, ModifierTimeNewText, VersionNumberNew, ContentLengthNew, HydrationNew, RecycleBinItemLocationNew, RecycleBinItemOnlyUploadFromFileUriPartNew, RecycleBinItemTotalParentsPathComponentCountNew, LastSameParentPathComponentCountNew, NotMarkedNew, PinnedNew, MarkedForManualUploadNew, ExtendedAttributeContentBasedName, ModTime, EntryId, ActionIfKnown, DirId FROM DirSync WHERE DirId = @DirId AND DirHash = @DirHash", connection))
            {
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirId", dirId));
                // dirHash is bound as a long. An int hash from the loop used elsewhere compares
                // equal after widening, so a caller that passes that int value gets matches.
                cmdSelect.Parameters.Add(new SQLiteParameter("@DirHash", dirHash));

                using (var reader = cmdSelect.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        {

                            ContactApplicationData appData = new ContactApplicationData();

                            ManifestEntry entry = new ManifestEntry();
                            entry.appData = appData;

                            appData.Anniversary = reader.IsDBNull(0) ? null : reader.GetString(0);
                            appData.Birthday = reader.IsDBNull(1) ? null : reader.GetString(1);

                            // Column 2 again decides whether a ContactCategories is created and
                            // whether the list store is queried for it further down.
                            if (reader.GetBoolean(2))
                            {
                                appData.Categories = new ContactCategories();
                            }

                            if (reader.GetBoolean(3))
                            {
                                appData.Children = new ContactChildren();
                            }

                            if (reader.GetBoolean(4))
                            {
                                // As in the other readers, the members of Body are filled only when
                                // its flag column is true.
                                appData.Body = new MessageBody();

                                appData.Body.Type = !reader.IsDBNull(5) ? (uint?)reader.GetInt64(5) : null;
                                appData.Body.EstimatedDataSize = !reader.IsDBNull(6) ? (uint?)reader.GetInt64(6) : null;
                                // As in the other readers, a nonzero stored int means true, and
                                // NULL leaves Truncated null rather than false.
                                appData.Body.Truncated = !reader.IsDBNull(7) ? (reader.GetInt32(7) != 0) : null;
                                appData.Body.Data = !reader.IsDBNull(8) ? reader.GetString(8) : null;
                                appData.Body.Part = !reader.IsDBNull(9) ? (uint?)reader.GetInt64(9) : null;
                                appData.Body.Preview = !reader.IsDBNull(10) ? reader.GetString(10) : null;
                            }

                            appData.AssistantName = reader.IsDBNull(11) ? null : reader.GetString(11);
                            appData.AssistantPhoneNumber = reader.IsDBNull(12) ? null : reader.GetString(12);
                            appData.Business2PhoneNumber = reader.IsDBNull(13) ? null : reader.GetString(13);
                            appData.BusinessAddressCity = reader.IsDBNull(14) ? null : reader.GetString(14);
                            appData.BusinessPhoneNumber = reader.IsDBNull(15) ? null : reader.GetString(15);
                            appData.WebPage = reader.IsDBNull(16) ? null : reader.GetString(16);
                            appData.BusinessAddressCountry = reader.IsDBNull(17) ? null : reader.GetString(17);
                            appData.Department = reader.IsDBNull(18) ? null : reader.GetString(18);
                            appData.Email1Address = reader.IsDBNull(19) ? null : reader.GetString(19);
                            appData.Email2Address = reader.IsDBNull(20) ? null : reader.GetString(20);
                            appData.Email3Address = reader.IsDBNull(21) ? null : reader.GetString(21);
                            appData.BusinessFaxNumber = reader.IsDBNull(22) ? null : reader.GetString(22);
                            appData.FileAs = reader.IsDBNull(23) ? null : reader.GetString(23);
                            appData.Alias = reader.IsDBNull(24) ? null : reader.GetString(24);
                            appData.FirstName = reader.IsDBNull(25) ? null : reader.GetString(25);
                            appData.MiddleName = reader.IsDBNull(26) ? null : reader.GetString(26);
                            appData.HomeAddressCity = reader.IsDBNull(27) ? null : reader.GetString(27);
                            appData.HomeAddressCountry = reader.IsDBNull(28) ? null : reader.GetString(28);
                            appData.HomeFaxNumber = reader.IsDBNull(29) ? null : reader.GetString(29);
                            appData.HomePhoneNumber = reader.IsDBNull(30) ? null : reader.GetString(30);
                            appData.Home2PhoneNumber = reader.IsDBNull(31) ? null : reader.GetString(31);
                            appData.HomeAddressPostalCode = reader.IsDBNull(32) ? null : reader.GetString(32);
                            appData.HomeAddressState = reader.IsDBNull(33) ? null : reader.GetString(33);
                            appData.HomeAddressStreet = reader.IsDBNull(34) ? null : reader.GetString(34);
                            appData.MobilePhoneNumber = reader.IsDBNull(35) ? null : reader.GetString(35);
                            appData.Suffix = reader.IsDBNull(36) ? null : reader.GetString(36);
                            appData.CompanyName = reader.IsDBNull(37) ? null : reader.GetString(37);
                            appData.OtherAddressCity = reader.IsDBNull(38) ? null : reader.GetString(38);
                            appData.OtherAddressCountry = reader.IsDBNull(39) ? null : reader.GetString(39);
                            appData.CarPhoneNumber = reader.IsDBNull(40) ? null : reader.GetString(40);
                            appData.OtherAddressPostalCode = reader.IsDBNull(41) ? null : reader.GetString(41);
                            appData.OtherAddressState = reader.IsDBNull(42) ? null : reader.GetString(42);
                            appData.OtherAddressStreet = reader.IsDBNull(43) ? null : reader.GetString(43);
                            appData.PagerNumber = reader.IsDBNull(44) ? null : reader.GetString(44);
                            appData.Title = reader.IsDBNull(45) ? null : reader.GetString(45);
                            appData.BusinessAddressPostalCode = reader.IsDBNull(46) ? null : reader.GetString(46);
                            appData.LastName = reader.IsDBNull(47) ? null : reader.GetString(47);
                            appData.Spouse = reader.IsDBNull(48) ? null : reader.GetString(48);
                            appData.BusinessAddressState = reader.IsDBNull(49) ? null : reader.GetString(49);
                            appData.BusinessAddressStreet = reader.IsDBNull(50) ? null : reader.GetString(50);
                            appData.JobTitle = reader.IsDBNull(51) ? null : reader.GetString(51);
                            appData.YomiFirstName = reader.IsDBNull(52) ? null : reader.GetString(52);
                            appData.YomiLastName = reader.IsDBNull(53) ? null : reader.GetString(53);
                            appData.YomiCompanyName = reader.IsDBNull(54) ? null : reader.GetString(54);
                            appData.OfficeLocation = reader.IsDBNull(55) ? null : reader.GetString(55);
                            appData.RadioPhoneNumber = reader.IsDBNull(56) ? null : reader.GetString(56);
                            appData.Picture = reader.IsDBNull(57) ? null : reader.GetString(57);
                            appData.CustomerId = reader.IsDBNull(58) ? null : reader.GetString(58);
                            appData.GovernmentId = reader.IsDBNull(59) ? null : reader.GetString(59);
                            appData.IMAddress = reader.IsDBNull(60) ? null : reader.GetString(60);
                            appData.IMAddress2 = reader.IsDBNull(61) ? null : reader.GetString(61);
                            appData.IMAddress3 = reader.IsDBNull(62) ? null : reader.GetString(62);
                            appData.ManagerName = reader.IsDBNull(63) ? null : reader.GetString(63);
                            appData.CompanyMainPhone = reader.IsDBNull(64) ? null : reader.GetString(64);
                            appData.AccountName = reader.IsDBNull(65) ? null : reader.GetString(65);
                            appData.NickName = reader.IsDBNull(66) ? null : reader.GetString(66);
                            appData.MMS = reader.IsDBNull(67) ? null : reader.GetString(67);

                            // NativeBodyType is the last metadata column. Everything after it is
                            // row identity rather than contact data.
                            appData.NativeBodyType = !reader.IsDBNull(68) ? (uint?)reader.GetInt64(68) : null;

                            // ModTime comes back with its stored sign, since this query does not
                            // test ModTime at all.
                            entry.ModTime = reader.GetInt64(69);

                            entry.EntryId = reader.GetString(70);

                            entry.ActionIfKnown = reader.GetString(71);

                            // The same DirId that selected the row keys its lists.
                            long rowId = reader.GetInt64(72);

                            entry.IdIfKnown = rowId;

                            if (appData != null && appData.Categories != null)
                            {
                                // The Categories list is looked up by this row's DirId, the value
                                // AddObject passed to NoteAuthorData.Insert.
                                appData.Categories.Categories = NoteAuthorData.SelectNoteAuthors(rowId);
                            }

                            if (appData != null && appData.Children != null)
                            {
                                // The Children list is looked up by the same DirId, through the
                                // store that InsertDirPath wrote to.
                                appData.Children.Children = SqliteDatabaseUtil.GetDirpathsByCompilePF(rowId);
                            }

                            entries.Add(entry);
                        }
                    }
                }
            }

            // The bracket closes only after the reader is done and every list fetch has returned.
            context.contentGetActiveByHash.Done();

            return entries;
        }
    }
}
