/*
 * Maintains the Contents table of a SQLite sync state database. It holds reference-counted content
 * entries, matched on the negated size, a key string and its hash, the size, a home and a content
 * hash, and offers lookups that rebuild ManifestNode records from stored source metadata.
 * Initialize must run first: it stores the connection every query uses, seeds the Id counter from
 * the table and initializes BlobDat, which keeps link target pieces keyed by entry Id. Apart from
 * FinishAddContent and ForeachActiveBySource, each method brackets its SQL between StartOrWait and
 * Done on its own member of the DBIO passed in.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SQLite;
using System.Threading;
internal static class Contents {
  /// <summary>
  /// Stays null until Initialize runs, and every query below runs on it, so no other method can be
  /// called before Initialize.
  /// </summary>
  private static SQLiteConnection dbCon = null; // connection to sync state database
  /// <summary>
  /// Changes only through Interlocked.Increment in InsertContent, so concurrent inserts each get a
  /// distinct Id. Initialize seeds it with the current maximum, so the next Id is one past it.
  /// </summary>
  private static long prereserve = -1;  // last Id handed out, -1 if unset
  internal static void Initialize(SQLiteConnection dbConArg) {
    dbCon = dbConArg;
    // IFNULL turns the NULL that MAX gives on an empty table into 0. An empty table therefore
    // seeds the counter at 0 and the first inserted Id is 1; with a largest Id of 41, the next is
    // 42.
    using (var dbCmd = new SQLiteCommand("SELECT IFNULL(MAX(Id),0) FROM Contents", dbCon)) {
      var result = dbCmd.ExecuteScalar();
      prereserve = (DBNull.Value.Equals(result)) ? -1 : long.Parse(result.ToString());
    }
    // BlobDat receives the same connection; it has to be ready before InsertContent stores link
    // target pieces or the lookups read them back.
    BlobDat.Initialize(dbCon);
  }
  // bump count of references to sourceId; return number of rows updated
  internal static int AddContentRef(DBIO dbIO, long sourceId) {
    // Only a completed row with this Id is bumped. The result is 1 on success and 0 when the Id is
    // absent or its row is not yet completed.
    dbIO.contentBump.StartOrWait();
    int result;
    using (var dbCmd = new SQLiteCommand(string.Concat("UPDATE Contents SET RefCount=RefCount+1 WHERE Id=@sourceId ",
                                                       "AND IsCompleted"), dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("sourceId", sourceId));
      result = dbCmd.ExecuteNonQuery();
    }
    dbIO.contentBump.Done();
    return result;
  }
  // drop a reference to sourceId that is marked as containing newContentSize new bytes
  internal static int DropContentRef(DBIO dbIO, long sourceId, long newContentSize) {
    // The RefCount>1 guard keeps this from taking a count below 1. On the last reference, or for a
    // missing or uncompleted row, nothing changes and 0 is returned. On success SizeToFree grows
    // by newContentSize, so 1000 plus 4096 becomes 5096.
    dbIO.contentBump.StartOrWait();
    int result;
    using (var dbCmd = new SQLiteCommand(string.Concat("UPDATE Contents SET RefCount=RefCount-1, SizeToFree=SizeToFree+@newContentSize ",
                                                       "WHERE Id=@sourceId AND RefCount>1 AND IsCompleted"), dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("sourceId", sourceId));
      dbCmd.Parameters.Add(new SQLiteParameter("newContentSize", newContentSize));
      result = dbCmd.ExecuteNonQuery();
    }
    dbIO.contentBump.Done();
    return result;
  }
  // find an entry with specified parameters
  internal static bool FindContent(DBIO dbIO,
                                   string contentKey,
                                   long contentSize,
                                   long contentHash,
                                   string contentHome) {
    // Matches completed entries on all six keys and logs them, then bumps RefCount on rows with
    // the same predicate. Returns true when exactly one row was bumped, false when none was, and
    // throws when more than one was.
    dbIO.contentFind.StartOrWait();
    int result;
    int contentKeyHash = 0;
    int contentKeyLength = contentKey.Length;
    for (int i = 0; i < contentKeyLength; i++) {
      int c = contentKey[i];
      // (h<<5)-h equals 31*h, so each step computes h*31 plus the character code, and int overflow
      // wraps in the default unchecked context. For "ab": 97 after the first character, then
      // 97*31+98 = 3105. An empty key hashes to 0.
      contentKeyHash = ((contentKeyHash << 5) - contentKeyHash) + c;
    }
    // KeyA holds the negated size and KeyD the size itself, so a 4096-byte content gives KeyA =
    // -4096 and KeyD = 4096.
    long keyVal = -contentSize;

    // try to find match
    using (var dbCmd = new SQLiteCommand(string.Concat("SELECT Id, SourcePath FROM contents ",
                                                       "WHERE KeyA=@keyVal ",
                                                       "AND KeyB=@contentKeyHash ",
                                                       "AND KeyC=@contentKey ",
                                                       "AND KeyD=@contentSize ",
                                                       "AND KeyE=@contentHome ",
                                                       "AND KeyF=@contentHash ",
                                                       "AND IsCompleted"), dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("keyVal", keyVal));
      dbCmd.Parameters.Add(new SQLiteParameter("contentKeyHash", contentKeyHash));
      dbCmd.Parameters.Add(new SQLiteParameter("contentKey", contentKey));
      dbCmd.Parameters.Add(new SQLiteParameter("contentSize", contentSize));
      dbCmd.Parameters.Add(new SQLiteParameter("contentHome", contentHome));
      dbCmd.Parameters.Add(new SQLiteParameter("contentHash", contentHash));
      // The Ids and paths collected here only feed the log lines; the return value comes from the
      // UPDATE row count further down.
      using (var dbRdr = dbCmd.ExecuteReader()) {
        var idList = new List<Tuple<long, string> >();
        while (dbRdr.Read()) {
          var sourceIdVal = dbRdr.GetInt64(0);
          // SourcePath may be NULL and is then kept as a null string in the tuple.
          var secondVal = (!dbRdr.IsDBNull(1)) ? dbRdr.GetString(1) : null;
          idList.Add(Tuple.Create(sourceIdVal, secondVal));
        }

        // sanity check
        if (idList.Count > 1) {
          // Writes a warning with local time and thread Id when several completed entries share
          // all six keys; execution still goes on to the update.
          Console.WriteLine(string.Concat(DateTime.Now.ToString(), " ", Thread.CurrentThread.ManagedThreadId.ToString(), " Multiple equal Contents, ",
                                          idList.Count.ToString(), " candidates, files ", contentHash.ToString(), " ", contentSize.ToString(),
                                          " ", contentKey));
        }
        // Every candidate is logged with its Id and SourcePath, even when there is exactly one.
        for (int n = 0; n < idList.Count; n++) {
          Console.WriteLine(string.Concat(DateTime.Now.ToString(), " ", Thread.CurrentThread.ManagedThreadId.ToString(), " Duplicate Id ", idList[n].Item1.ToString(),
                                          " ", contentHome, " ", idList[n].Item2, " files ", contentHash.ToString(), " ", contentSize.ToString(),
                                          " ", contentKey));
        }
      }
    }

    // update reference count
    using (var dbCmd = new SQLiteCommand(string.Concat("UPDATE Contents SET RefCount=RefCount+1 ",
                                                       "WHERE KeyA=@keyVal ",
                                                       "AND KeyB=@contentKeyHash ",
                                                       "AND KeyC=@contentKey ",
                                                       "AND KeyD=@contentSize ",
                                                       "AND KeyE=@contentHome ",
                                                       "AND KeyF=@contentHash ",
                                                       "AND IsCompleted"), dbCon)) {
      // The UPDATE repeats the six-key predicate of the query above, so its row count equals the
      // number of completed rows matching those keys.
      dbCmd.Parameters.Add(new SQLiteParameter("keyVal", keyVal));
      dbCmd.Parameters.Add(new SQLiteParameter("contentKeyHash", contentKeyHash));
      dbCmd.Parameters.Add(new SQLiteParameter("contentKey", contentKey));
      dbCmd.Parameters.Add(new SQLiteParameter("contentSize", contentSize));
      dbCmd.Parameters.Add(new SQLiteParameter("contentHome", contentHome));
      dbCmd.Parameters.Add(new SQLiteParameter("contentHash", contentHash));
      result = dbCmd.ExecuteNonQuery();
    }
    // Done runs before the count check, so the gate is released even when the method throws. By
    // the time it throws, every matching row has already had its RefCount incremented.
    dbIO.contentFind.Done();
    if (result > 1) {
      throw new Exception(string.Concat(AR.A(1403), result.ToString(), " candidates, files ", contentHash.ToString(), " ", contentSize.ToString(),
                                        " ", contentKey));
    }
    // Zero rows means no completed match and gives false; exactly one gives true.
    return result != 0;
  }
  // add an entry with specified parameters
  internal static Action AddContent(DBIO dbIO,
                                    string contentKey,
                                    long contentSize,
                                    long contentHash) {
    // Looks for a matching entry that is not yet completed. Rather than bumping it immediately, it
    // returns a delegate that does so through FinishAddContent; null means no such entry, and more
    // than one throws. Unlike FindContent, KeyE is not part of the predicate, so the entry's home
    // does not matter.
    dbIO.contentAdd.StartOrWait();
    var keyVal = -contentSize;
    int contentKeyHash = 0;
    int contentKeyLength = contentKey.Length;
    for (int i = 0; i < contentKeyLength; i++) {
      int c = contentKey[i];
      contentKeyHash = ((contentKeyHash << 5) - contentKeyHash) + c; // times 31 plus incoming char
    }

    // see if any matches
    List<Tuple<long, string, long> > idList;
    using (var dbCmd = new SQLiteCommand(string.Concat("SELECT Id, SourcePath, SizeToFree FROM Contents ",
                                                       "WHERE KeyA=@keyVal ",
                                                       "AND KeyB=@contentKeyHash ",
                                                       "AND KeyC=@contentKey ",
                                                       "AND KeyD=@contentSize ",
                                                       "AND KeyF=@contentHash ",
                                                       "AND NOT IsCompleted"), dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("keyVal", contentSize));
      dbCmd.Parameters.Add(new SQLiteParameter("contentKeyHash", contentKeyHash));
      dbCmd.Parameters.Add(new SQLiteParameter("contentKey", contentKey));
      dbCmd.Parameters.Add(new SQLiteParameter("contentSize", keyVal));
      dbCmd.Parameters.Add(new SQLiteParameter("contentHash", contentHash));
      using (var dbRdr = dbCmd.ExecuteReader()) {
        idList = new List<Tuple<long, string, long> >();
        while (dbRdr.Read()) {
          var sourceId = dbRdr.GetInt64(0);
          var sourcePath = dbRdr.GetString(1);
          var oldContentSize = dbRdr.GetInt64(2);
          idList.Add(Tuple.Create(sourceId, sourcePath, oldContentSize));
        }
      }
    }
    // The gate is released right after the read, before logging, throwing or building the
    // delegate. The increment done later by FinishAddContent therefore happens outside it.
    dbIO.contentAdd.Done();

    // sanity check
    if (idList.Count > 1) {
      // Warns with local time and thread Id when more than one in-progress entry matches; each one
      // is then logged individually.
      Console.WriteLine(string.Concat(DateTime.Now.ToString(), " ", Thread.CurrentThread.ManagedThreadId.ToString(), " Multiple WIP Contents, ",
                                      idList.Count.ToString(), " candidates, files ", contentHash.ToString(), " ", keyVal.ToString(),
                                      " ", contentKey));
    }
    for (int n = 0; n < idList.Count; n++) {
      Console.WriteLine(string.Concat(DateTime.Now.ToString(), " ", Thread.CurrentThread.ManagedThreadId.ToString(), " Duplicate Id ",
                                      idList[n].Item1.ToString(), " ", idList[n].Item2, " ", idList[n].Item3.ToString(),
                                      " files ", contentHash.ToString(), " ", keyVal.ToString(), " ", contentKey));
    }
    // Two or more in-progress candidates are treated as an error: after all have been logged the
    // method throws, and no reference is added.
    if (idList.Count > 1) {
      throw new Exception(string.Concat("Duplicate WIP Contents, ", idList.Count.ToString(), " candidates, files ", contentHash.ToString(), " ", keyVal.ToString(),
                                        " ", contentKey));
    } else if (idList.Count > 0) {
      // The delegate captures the key values computed here, so the increment happens only when the
      // caller invokes it. Invoking it twice bumps the count twice.
      return delegate () { FinishAddContent(dbIO, contentKey, contentKeyHash, keyVal, contentSize, contentHash); };
    } else {
      // No in-progress entry matched, so there is nothing to finish.
      return null;
    }
  }
  /// <summary>
  /// Adds one reference to every not-yet-completed row matching the five keys, leaving KeyE out.
  /// Its parameters are bound exactly as in AddContent's query, so it targets the same rows that
  /// query returned, provided they are still not completed.
  /// </summary>
  internal static void FinishAddContent(DBIO dbIO, string contentKey, int contentKeyHash,
                                        long keyVal, long contentSize, long contentHash) {
    using (var dbCmd = new SQLiteCommand(string.Concat("UPDATE Contents SET RefCount=RefCount+1 WHERE KeyA=@keyVal ",
                                                       "AND KeyB=@contentKeyHash AND KeyC=@contentKey AND KeyD=@contentSize ",
                                                       "AND KeyF=@contentHash AND NOT IsCompleted"), dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("keyVal", contentSize));
      dbCmd.Parameters.Add(new SQLiteParameter("contentKeyHash", contentKeyHash));
      dbCmd.Parameters.Add(new SQLiteParameter("contentKey", contentKey));
      dbCmd.Parameters.Add(new SQLiteParameter("contentSize", keyVal));
      dbCmd.Parameters.Add(new SQLiteParameter("contentHash", contentHash));
      dbCmd.ExecuteNonQuery();
    }
  }
  // insert a new entry with specified parameters
  internal static bool InsertContent(DBIO dbIO, long sourceId, long contentHash, string contentKey,
                                     long contentSize, string contentHome, AppData appData) {
    // Writes a new row with RefCount 1, the creation time, a false flag and a freshly reserved Id.
    // It then stores any link target pieces under that Id in BlobDat and returns true when the
    // insert affected a row.
    dbIO.contentInsert.StartOrWait();
    int refCount = 1;
    // UTC ticks count 100-nanosecond intervals since the start of year 1, so the value is
    // independent of the local time zone.
    long createdTime = DateTime.UtcNow.Ticks;
    int contentKeyHash = 0;
    int contentKeyLength = contentKey.Length;
    for (int i = 0; i < contentKeyLength; i++) {
      int c = contentKey[i];
      contentKeyHash = ((contentKeyHash << 5) - contentKeyHash) + c; // times 31 plus incoming char
    }
    // The atomic increment keeps parallel inserts from sharing an Id. The Id is consumed even if
    // the insert then fails, which leaves a gap in the sequence.
    long newId = Interlocked.Increment(ref prereserve);
    using (var dbCmd = new SQLiteCommand(AR.A(2171), dbCon)) {
      // Each optional value becomes DBNull when appData, its SourceData or the field itself is
      // absent, so those columns get SQL NULL rather than a default value.
      var source = (appData != null) ? appData.SourceData : null;
      // Records whether SourceData existed at all, so a reader can tell an absent SourceInfo from
      // one whose fields are all null.
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(4875), source != null));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(4894), (source != null && source.attributes.HasValue) ? source.attributes.Value : DBNull.Value));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(4913), (source != null && source.modTime.HasValue) ? source.modTime.Value : DBNull.Value));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(4958), (source != null && source.attributesPresent.HasValue) ? source.attributesPresent.Value : DBNull.Value));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(4987), (source != null && source.target != null) ? source.target : DBNull.Value));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5006), (source != null && source.length.HasValue) ? source.length.Value : DBNull.Value));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5025), (source != null && source.altName != null) ? source.altName : DBNull.Value));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5050), (appData != null && appData.sourcePath != null) ? appData.sourcePath : DBNull.Value));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5075), (appData != null && appData.ContentHome != null) ? appData.ContentHome : DBNull.Value));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5110), (appData != null && appData.relPath != null) ? appData.relPath : DBNull.Value));
      // Only records whether Links exists; the pieces themselves go to BlobDat after the insert.
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5153), appData != null && appData.Links != null));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5186), contentSize));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(265), sourceId));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(448), contentHash));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(832), contentKeyHash));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(853), contentKey));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(891), contentHome));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5203), false));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5220), createdTime));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5257), refCount));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(5270), newId));
      int result = dbCmd.ExecuteNonQuery();
      // Pieces are stored only after the row has been written, each under newId and in the order
      // the collection enumerates them.
      if (appData != null && appData.Links != null && appData.Links.linkTargetPieces != null) {
        foreach (string piece in appData.Links.linkTargetPieces) {
          BlobDat.AddLinkTarget(piece, newId);
        }
      }
      // The log line carries the new Id, home, creation ticks, key and source Id, so each insert
      // can be traced.
      Console.WriteLine(string.Concat(DateTime.Now.ToString(), " ", Thread.CurrentThread.ManagedThreadId.ToString(), AR.A(5277), newId.ToString(),
                                      " ", contentHome, " ", createdTime.ToString(), " ", contentKey, AR.A(5300), sourceId.ToString()));
      dbIO.contentInsert.Done();
      return result > 0;
    }
  }
  internal static long? FindBySourcePath(DBIO dbIO, string sourcePath, long sourceModTime, long exceptId, bool replay) {
    // Returns the Id of a completed entry with this exact source path and modification time,
    // skipping exceptId, or null when there is none. With several matches, only the first row the
    // reader yields is returned, and the query sets no order.
    dbIO.contentFindBySourcePath.StartOrWait();
    long? result = null;
    int pathHash = 0;
    int pathLength = sourcePath.Length;
    for (int i = 0; i < pathLength; i++) {
      int c = sourcePath[i];
      // Uses the same 31-based hash as the content key, written directly. The stored
      // SourcePathHash is compared together with the full path, so both must agree for a row to
      // match.
      pathHash = 31 * pathHash + c;
    }
    string cmdText;
    // Replay mode also requires source attributes, a content path and a copied time on the row, so
    // only entries with all three recorded qualify.
    if (replay) {
      cmdText = string.Concat("SELECT Id FROM Contents ",
                              "WHERE SourcePathHash=@pathHash ",
                              "AND SourcePath=@sourcePath ",
                              "AND SourceModTime=@sourceModTime ",
                              "AND SourceAttributes IS NOT NULL ",
                              "AND ContentPath IS NOT NULL ",
                              "AND CopiedTime IS NOT NULL ",
                              "AND Id!=@exceptId ",
                              "AND IsCompleted");
    } else {
      cmdText = string.Concat("SELECT Id FROM Contents ",
                              "WHERE SourcePathHash=@pathHash ",
                              "AND SourcePath=@sourcePath ",
                              "AND SourceModTime=@sourceModTime ",
                              "AND Id!=@exceptId ",
                              "AND IsCompleted");
    }
    using (var dbCmd = new SQLiteCommand(cmdText, dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("pathHash", pathHash));
      dbCmd.Parameters.Add(new SQLiteParameter("sourcePath", sourcePath));
      dbCmd.Parameters.Add(new SQLiteParameter("sourceModTime", sourceModTime));
      // exceptId lets a caller exclude one row; passing an Id that no row has excludes nothing.
      dbCmd.Parameters.Add(new SQLiteParameter("exceptId", exceptId));
      using (var dbRdr = dbCmd.ExecuteReader()) {
        if (dbRdr.Read()) {
          result = dbRdr.GetInt64(0);
        }
      }
    }
    dbIO.contentFindBySourcePath.Done();
    return result;
  }
  /// <summary>
  /// Builds one ManifestNode for each completed row that has a source path and an AgeFlag of at
  /// least ageFlag. It takes no DBIO, so no gate is entered.
  /// </summary>
  internal static List<ManifestNode> ForeachActiveBySource(long ageFlag) {
    var result = new List<ManifestNode>();
    // The ordinals 0 to 14 read below follow this select list. Adding or reordering columns means
    // updating every reader call here and in the three copies of this mapping in the methods that
    // follow.
    using (var dbCmd = new SQLiteCommand(string.Concat("SELECT SourceAttributesValid, SourceAttributes, SourceModTime, SourceAttributesPresent, SourceTarget, ",
                                                                   "SourceLength, SourceAltName, SourcePath, ContentHome, RelPath, ",
                                                                   "LinksValid, ModTime, EntryId, ActionIfKnown, Id ",
                                         "FROM Contents ",
                                         "WHERE AgeFlag>=@ageFlag AND IsCompleted AND SourcePath IS NOT NULL"), dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("ageFlag", ageFlag));
      using (var dbRdr = dbCmd.ExecuteReader()) {
        while (dbRdr.Read()) {
          AppData appData = new AppData();
          ManifestNode mn = new ManifestNode();
          mn.appData = appData;
          if (dbRdr.GetBoolean(0)) {  // if Source data available
            appData.SourceData = new SourceInfo();
            // NULL columns stay null in the nullable fields, so an unknown value remains distinct
            // from zero.
            appData.SourceData.attributes = (!dbRdr.IsDBNull(1)) ? (UInt32?) dbRdr.GetInt64(1) : null;
            appData.SourceData.modTime = (!dbRdr.IsDBNull(2)) ? (UInt32?) dbRdr.GetInt64(2) : null;
            // Stored as an integer; any nonzero value reads back as true.
            appData.SourceData.attributesPresent = (!dbRdr.IsDBNull(3)) ? (dbRdr.GetInt32(3) != 0) : null;
            appData.SourceData.target = (!dbRdr.IsDBNull(4)) ? dbRdr.GetString(4) : null;
            appData.SourceData.length = (!dbRdr.IsDBNull(5)) ? (UInt32?) dbRdr.GetInt64(5) : null;
            appData.SourceData.altName = (!dbRdr.IsDBNull(6)) ? dbRdr.GetString(6) : null;
          }
          appData.sourcePath = (!dbRdr.IsDBNull(7)) ? dbRdr.GetString(7) : null;
          appData.ContentHome = (!dbRdr.IsDBNull(8)) ? dbRdr.GetString(8) : null;
          appData.relPath = (!dbRdr.IsDBNull(9)) ? dbRdr.GetString(9) : null;
          // The flag only creates an empty LinkInfo. Its pieces are loaded below from BlobDat by
          // the row Id, mirroring how InsertContent stored them.
          if (dbRdr.GetBoolean(10)) {
            appData.Links = new LinkInfo();
          }
          mn.ModTime = dbRdr.GetInt64(11);
          // EntryId and ActionIfKnown are read without a NULL check, so every selected row needs
          // text in these columns.
          mn.EntryId = dbRdr.GetString(12);
          mn.ActionIfKnown = dbRdr.GetString(13);
          var sourceId = dbRdr.GetInt64(14);
          // The row Id serves both as IdIfKnown and as the key for the BlobDat lookup.
          mn.IdIfKnown = sourceId;
          if (appData != null && appData.Links != null) {
            appData.Links.linkTargetPieces = BlobDat.LinkTarget(sourceId);
          }
          result.Add(mn);
        }
      }
    }
    return result;
  }
  internal static List<ManifestNode> ActiveDirTreeBySource(DBIO dbIO, string keyPath, long ageFlag, long exceptId) {
    // Uses the same row-to-ManifestNode mapping, restricted to completed rows with a source path
    // under one source key, with AgeFlag exactly equal to ageFlag and excluding exceptId.
    // SourceKeyHash is compared with the 31-based hash of keyPath.
    dbIO.contentActiveDirTreeBySource.StartOrWait();
    var result = new List<ManifestNode>();
    int keyPathHash = 0;
    int keyPathLength = keyPath.Length;
    for (int i = 0; i < keyPathLength; i++) {
      int c = keyPath[i];
      keyPathHash = 31 * keyPathHash + c;
    }
    using (var dbCmd = new SQLiteCommand(string.Concat("SELECT SourceAttributesValid, SourceAttributes, SourceModTime, SourceAttributesPresent, SourceTarget, ",
                                                       "SourceLength, SourceAltName, SourcePath, ContentHome, RelPath, ",
                                                       "LinksValid, ModTime, EntryId, ActionIfKnown, Id ",
                                                       "FROM Contents ",
                                                       "WHERE SourceKeyHash=@pathHash ",
                                                       "AND SourceKey=@keyPath ",
                                                       "AND AgeFlag=@ageFlag ",
                                                       "AND Id!=@exceptId ",
                                                       "AND IsCompleted AND SourcePath IS NOT NULL"), dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("pathHash", keyPathHash));
      dbCmd.Parameters.Add(new SQLiteParameter("keyPath", keyPath));
      // This is an equality test, unlike the >= in ForeachActiveBySource, so only rows of exactly
      // that age come back.
      dbCmd.Parameters.Add(new SQLiteParameter("ageFlag", ageFlag));
      dbCmd.Parameters.Add(new SQLiteParameter("exceptId", exceptId));
      using (var dbRdr = dbCmd.ExecuteReader()) {
        while (dbRdr.Read()) {
          AppData appData = new AppData();
          ManifestNode mn = new ManifestNode();
          mn.appData = appData;
          if (dbRdr.GetBoolean(0)) {  // if Source data available
            appData.SourceData = new SourceInfo();
            appData.SourceData.attributes = (!dbRdr.IsDBNull(1)) ? (UInt32?) dbRdr.GetInt64(1) : null;
            appData.SourceData.modTime = (!dbRdr.IsDBNull(2)) ? (UInt32?) dbRdr.GetInt64(2) : null;
            appData.SourceData.attributesPresent = (!dbRdr.IsDBNull(3)) ? (dbRdr.GetInt32(3) != 0) : null;
            appData.SourceData.target = (!dbRdr.IsDBNull(4)) ? dbRdr.GetString(4) : null;
            appData.SourceData.length = (!dbRdr.IsDBNull(5)) ? (UInt32?) dbRdr.GetInt64(5) : null;
            appData.SourceData.altName = (!dbRdr.IsDBNull(6)) ? dbRdr.GetString(6) : null;
          }
          appData.sourcePath = (!dbRdr.IsDBNull(7)) ? dbRdr.GetString(7) : null;
          appData.ContentHome = (!dbRdr.IsDBNull(8)) ? dbRdr.GetString(8) : null;
          appData.relPath = (!dbRdr.IsDBNull(9)) ? dbRdr.GetString(9) : null;
          if (dbRdr.GetBoolean(10)) {
            appData.Links = new LinkInfo();
          }
          mn.ModTime = dbRdr.GetInt64(11);
          mn.EntryId = dbRdr.GetString(12);
          mn.ActionIfKnown = dbRdr.GetString(13);
          var sourceId = dbRdr.GetInt64(14);
          mn.IdIfKnown = sourceId;
          if (appData != null && appData.Links != null) {
            appData.Links.linkTargetPieces = BlobDat.LinkTarget(sourceId);
          }
          result.Add(mn);
        }
      }
    }
    dbIO.contentActiveDirTreeBySource.Done();
    return result;
  }
  internal static List<ManifestNode> GetChangedContents(DBIO dbIO, long ageFlag, long modTime, string root) {
    // Returns rows of exactly ageFlag whose SourceModTime is strictly later than modTime and whose
    // SourcePath matches root under SQL LIKE. The query has no IsCompleted condition, and a NULL
    // SourcePath never satisfies LIKE.
    dbIO.contentGetChangedContents.StartOrWait();
    var result = new List<ManifestNode>();
    using (var dbCmd = new SQLiteCommand(string.Concat("SELECT SourceAttributesValid, SourceAttributes, SourceModTime, SourceAttributesPresent, SourceTarget, ",
                                         "SourceLength, SourceAltName, SourcePath, ContentHome, RelPath, ",
                                         "LinksValid, ModTime, EntryId, ActionIfKnown, Id ",
                                         "FROM Contents ",
                                         "WHERE SourceModTime>@modTime AND AgeFlag=@ageFlag AND SourcePath LIKE @root "), dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("modTime", modTime));
      dbCmd.Parameters.Add(new SQLiteParameter("ageFlag", ageFlag));
      // root is used unchanged as the LIKE pattern, so a prefix match needs a trailing % from the
      // caller, and any % or _ in it acts as a wildcard. SQLite's LIKE ignores ASCII letter case
      // by default.
      dbCmd.Parameters.Add(new SQLiteParameter("root", root));
      using (var dbRdr = dbCmd.ExecuteReader()) {
        while (dbRdr.Read()) {
          AppData appData = new AppData();
          ManifestNode mn = new ManifestNode();
          mn.appData = appData;
          if (dbRdr.GetBoolean(0)) {  // if Source data available
            appData.SourceData = new SourceInfo();
            appData.SourceData.attributes = (!dbRdr.IsDBNull(1)) ? (UInt32?) dbRdr.GetInt64(1) : null;
            appData.SourceData.modTime = (!dbRdr.IsDBNull(2)) ? (UInt32?) dbRdr.GetInt64(2) : null;
            appData.SourceData.attributesPresent = (!dbRdr.IsDBNull(3)) ? (dbRdr.GetInt32(3) != 0) : null;
            appData.SourceData.target = (!dbRdr.IsDBNull(4)) ? dbRdr.GetString(4) : null;
            appData.SourceData.length = (!dbRdr.IsDBNull(5)) ? (UInt32?) dbRdr.GetInt64(5) : null;
            appData.SourceData.altName = (!dbRdr.IsDBNull(6)) ? dbRdr.GetString(6) : null;
          }
          appData.sourcePath = (!dbRdr.IsDBNull(7)) ? dbRdr.GetString(7) : null;
          appData.ContentHome = (!dbRdr.IsDBNull(8)) ? dbRdr.GetString(8) : null;
          appData.relPath = (!dbRdr.IsDBNull(9)) ? dbRdr.GetString(9) : null;
          if (dbRdr.GetBoolean(10)) {
            appData.Links = new LinkInfo();
          }
          mn.ModTime = dbRdr.GetInt64(11);
          mn.EntryId = dbRdr.GetString(12);
          mn.ActionIfKnown = dbRdr.GetString(13);
          var sourceId = dbRdr.GetInt64(14);
          mn.IdIfKnown = sourceId;
          if (appData != null && appData.Links != null) {
            appData.Links.linkTargetPieces = BlobDat.LinkTarget(sourceId);
          }
          result.Add(mn);
        }
      }
    }
    dbIO.contentGetChangedContents.Done();
    return result;
  }
  internal static List<ManifestNode> GetActiveByHash(DBIO dbIO, long ageFlag, long contentHash) {
    // Runs a query with ageFlag and contentHash parameters and maps each row with the same
    // 15-column layout as the other lookups. That query must therefore select the same columns in
    // the same order.
    dbIO.contentGetActiveByHash.StartOrWait();
    var result = new List<ManifestNode>();
    using (var dbCmd = new SQLiteCommand(AR.A(9907), dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(265), ageFlag));
      dbCmd.Parameters.Add(new SQLiteParameter(AR.A(448), contentHash));
      using (var dbRdr = dbCmd.ExecuteReader()) {
        while (dbRdr.Read()) {
          AppData appData = new AppData();
          ManifestNode mn = new ManifestNode();
          mn.appData = appData;
          if (dbRdr.GetBoolean(0)) {  // if Source data available
            appData.SourceData = new SourceInfo();
            appData.SourceData.attributes = (!dbRdr.IsDBNull(1)) ? (UInt32?) dbRdr.GetInt64(1) : null;
            appData.SourceData.modTime = (!dbRdr.IsDBNull(2)) ? (UInt32?) dbRdr.GetInt64(2) : null;
            appData.SourceData.attributesPresent = (!dbRdr.IsDBNull(3)) ? (dbRdr.GetInt32(3) != 0) : null;
            appData.SourceData.target = (!dbRdr.IsDBNull(4)) ? dbRdr.GetString(4) : null;
            appData.SourceData.length = (!dbRdr.IsDBNull(5)) ? (UInt32?) dbRdr.GetInt64(5) : null;
            appData.SourceData.altName = (!dbRdr.IsDBNull(6)) ? dbRdr.GetString(6) : null;
          }
          appData.sourcePath = (!dbRdr.IsDBNull(7)) ? dbRdr.GetString(7) : null;
          appData.ContentHome = (!dbRdr.IsDBNull(8)) ? dbRdr.GetString(8) : null;
          appData.relPath = (!dbRdr.IsDBNull(9)) ? dbRdr.GetString(9) : null;
          if (dbRdr.GetBoolean(10)) {
            appData.Links = new LinkInfo();
          }
          mn.ModTime = dbRdr.GetInt64(11);
          mn.EntryId = dbRdr.GetString(12);
          mn.ActionIfKnown = dbRdr.GetString(13);
          var sourceId = dbRdr.GetInt64(14);
          mn.IdIfKnown = sourceId;
          if (appData != null && appData.Links != null) {
            appData.Links.linkTargetPieces = BlobDat.LinkTarget(sourceId);
          }
          result.Add(mn);
        }
      }
    }
    // Releases the gate only after all rows, including their link pieces, have been read.
    dbIO.contentGetActiveByHash.Done();
    return result;
  }
}
