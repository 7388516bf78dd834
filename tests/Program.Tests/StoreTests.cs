using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using A;
using TalveLor;
using TalveLor.App.Data;
using TalveLor.Common.DatabaseUtil;
using Xunit;

/// <summary>
/// xUnit builds a new instance for every test, so each test gets its own empty database file under
/// the temp folder.
/// </summary>
public class StoreTests : IDisposable
{
    readonly string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".db");
    readonly DBIO gates = new DBIO();

    public StoreTests()
    {
        // This is set before CoreModule.Initialize so the store works on this test's file, the
        // same one Scalar and Content open.
        Environment.SetEnvironmentVariable("TALVELOR_DATABASE", file);
        CoreModule.Initialize();
    }

    public void Dispose()
    {
        // Pooled connections can keep the file open, and File.Delete could then fail.
        SQLiteConnection.ClearAllPools();
        File.Delete(file);
    }

    /// <summary>
    /// Fills the hash columns the way the store looks them up, for example "ab" gives 31 * 97 + 98
    /// = 3105. It wraps on overflow in the default unchecked context.
    /// </summary>
    static int Hash(string text) => text.Aggregate(0, (hash, c) => 31 * hash + c);

    /// <summary>
    /// Uses its own connection. A NULL result, such as MAX over an empty table, would fail the cast
    /// to long.
    /// </summary>
    long Scalar(string sql)
    {
        using var db = new SQLiteConnection("Data Source=" + file);
        db.Open();
        return (long)new SQLiteCommand(sql, db).ExecuteScalar();
    }

    /// <summary>
    /// Every field is set, both lists included, so a round trip checks every stored column.
    /// </summary>
    static ContactApplicationData Contact(string firstName)
    {
        var contact = new ContactApplicationData { FirstName = firstName, LastName = "Doe", MMS = "mms", RadioPhoneNumber = "1", Picture = "p", NativeBodyType = 2 };
        contact.Categories = new ContactCategories { Categories = new List<string> { "Family", "Friends" } };
        contact.Children = new ContactChildren { Children = new List<string> { "Ann", "Bo" } };
        contact.Body = new MessageBody { Type = 1, EstimatedDataSize = 10, Truncated = false, Data = "Hello", Part = 3, Preview = "He" };
        return contact;
    }

    [Fact]
    public void TheDirSyncStoreKeepsContacts()
    {
        ContactApplicationData ann = Contact("Ann"), bo = Contact("Bo");
        bo.Categories = null;
        Assert.True(DirSyncStore.AddObject(gates, 9, 100, "/c", 500, "ann.vcf", ann));
        Assert.True(DirSyncStore.AddObject(gates, 9, 101, "/c", 500, "bo.vcf", bo));
        Assert.True(DirSyncStore.AddObject(gates, 9, 102, "/d", 500, "cy.vcf", null));

        Assert.Equal(100, DirSyncStore.FindObjectId(gates, "/c", 0, 500, false));
        Assert.Null(DirSyncStore.FindObjectId(gates, "/c", 0, 500, true));

        List<ManifestEntry> stamped = DirSyncStore.GetByModTimeNew(Scalar("SELECT ModTimeNew FROM DirSync WHERE ObjectId = 100"));
        ManifestEntry first = Assert.Single(stamped, row => row.IdIfKnown == 0);
        Assert.Equal(0, ((ContactApplicationData)first.appData).CompareTo(ann));
        Assert.Equal((500L, "", ""), (first.ModTime, first.EntryId, first.ActionIfKnown));

        ManifestEntry other = Assert.Single(DirSyncStore.GetOthersInDir(gates, "/c", 500, 100));
        Assert.Equal(0, ((ContactApplicationData)other.appData).CompareTo(bo));
        Assert.Null(((ContactApplicationData)other.appData).Categories);

        ManifestEntry byKeys = Assert.Single(DirSyncStore.GetObject(gates, 1, 101, "/c"));
        Assert.Equal(0, ((ContactApplicationData)byKeys.appData).CompareTo(bo));
        // The directory key is this hash of the path, not the path itself.
        ManifestEntry byDir = Assert.Single(DirSyncStore.GetByDirId(gates, 2, Hash("/d")));
        Assert.Equal(0, ((ContactApplicationData)byDir.appData).CompareTo(new ContactApplicationData()));
    }

    [Fact]
    public void TheDirSyncStoreMovesAndDeletesRows()
    {
        // The row is stored at -1200, and restoring at 1200 finds it. Row 101 at 700 is not found.
        DirSyncStore.AddObject(gates, 9, 100, "/c", -1200, "a", Contact("Ann"));
        DirSyncStore.AddObject(gates, 9, 101, "/c", 700, "b", null);
        DirSyncStore.AddObject(gates, 9, 102, "/c", 700, "c", null);

        Assert.Null(DirSyncStore.RestoreModTimeIfExists(gates, "/c", 1200, 101));
        Action move = DirSyncStore.RestoreModTimeIfExists(gates, "/c", 1200, 100);
        // Nothing changes until the returned action runs.
        Assert.Equal(0, Scalar("SELECT COUNT(*) FROM DirSync WHERE ModTime = 1200"));
        move();
        Assert.Equal(100, DirSyncStore.FindObjectId(gates, "/c", 0, 1200, false));

        // Returns the number of rows moved, here 101 and 102.
        Assert.Equal(2, DirSyncStore.MoveModTime(gates, 700, 800));
        Assert.True(DirSyncStore.DeleteObject(gates, "/c", 800, 101, "b"));
        // The row is already gone, so the second delete reports false.
        Assert.False(DirSyncStore.DeleteObject(gates, "/c", 800, 101, "b"));
        Assert.Equal(1, DirSyncStore.DeleteByModTime(gates, 800));
        Assert.Equal(1, DirSyncStore.DeleteByModTime(gates, 1200));
        Assert.Equal(0, Scalar("SELECT COUNT(*) FROM DirSync"));
    }

    [Fact]
    public void DirSyncIdsStayUniqueAfterDeletesAndARestart()
    {
        DirSyncStore.AddObject(gates, 9, 100, "/c", 1, "a", null);
        DirSyncStore.AddObject(gates, 9, 101, "/c", 2, "b", Contact("Bo"));
        DirSyncStore.DeleteByModTime(gates, 1);
        CoreModule.Initialize();
        DirSyncStore.AddObject(gates, 9, 102, "/c", 3, "c", Contact("Cy"));

        // Both surviving rows, one written before the restart and one after, must come back with
        // different numbers.
        Assert.Equal(new long[] { 1, 2 }, DirSyncStore.GetOthersInDir(gates, "/c", 2, 0).Concat(DirSyncStore.GetOthersInDir(gates, "/c", 3, 0)).Select(row => row.IdIfKnown));
        // Each row still has its own lists.
        Assert.Equal(new[] { "Ann", "Bo" }, ((ContactApplicationData)DirSyncStore.GetOthersInDir(gates, "/c", 3, 0)[0].appData).Children.Children);
    }

    [Fact]
    public void ADuplicateMatchThrows()
    {
        DirSyncStore.AddObject(gates, 9, 100, "/c", -5, "a", null);
        // The same row is written twice to force two matches.
        DirSyncStore.AddObject(gates, 9, 100, "/c", -5, "a", null);
        Assert.StartsWith("MoveC", Assert.Throws<Exception>(() => DirSyncStore.RestoreModTimeIfExists(gates, "/c", 5, 100)).Message);
        DirSyncStore.MoveModTime(gates, -5, 5);
        // The delete runs before the throw.
        Assert.StartsWith("LongBB", Assert.Throws<Exception>(() => DirSyncStore.DeleteObject(gates, "/c", 5, 100, "a")).Message);
        // The throwing delete still removed both copies.
        Assert.Equal(0, Scalar("SELECT COUNT(*) FROM DirSync"));
    }

    [Fact]
    public void TheNoteStoresListByKey()
    {
        Assert.True(NoteData.Insert(new Note { Title = "A", Uri = "u", Progress = 50, Date = 3 }, 1));
        Assert.True(NoteData.Insert(new Note(), 1));
        NoteData.Insert(new Note { Title = "B" }, 2);
        List<Note> notes = NoteData.SelectNotes(1);
        // Only key 1's notes come back, in insert order. An empty note reads back with every field
        // null.
        Assert.Equal(new[] { ("A", "u", (byte?)50, (byte?)3), (null, null, null, null) }, notes.Select(n => (n.Title, n.Uri, n.Progress, n.Date)));

        NoteAuthorData.Insert("Ann", 4);
        // A null author is kept as a row.
        NoteAuthorData.Insert(null, 4);
        Assert.Equal(new[] { "Ann", null }, NoteAuthorData.SelectNoteAuthors(4));
        Assert.Empty(NoteAuthorData.SelectNoteAuthors(5));

        SqliteDatabaseUtil.InsertDirPath("/a", 7);
        SqliteDatabaseUtil.InsertDirPath("/b", 7);
        Assert.Equal(new[] { "/a", "/b" }, SqliteDatabaseUtil.GetDirpathsByCompilePF(7));
    }

    [Fact]
    public void TheIdCountersGoOnAfterARestart()
    {
        // One row per table is written on each side of the restart.
        NoteData.Insert(new Note(), 1);
        NoteAuthorData.Insert("a", 1);
        SqliteDatabaseUtil.InsertDirPath("/a", 1);
        CoreModule.Initialize();
        NoteData.Insert(new Note(), 1);
        NoteAuthorData.Insert("b", 1);
        SqliteDatabaseUtil.InsertDirPath("/b", 1);
        Assert.Equal(1, Scalar("SELECT MAX(NoteId) FROM Note"));
        Assert.Equal(1, Scalar("SELECT MAX(NoteAuthorId) FROM NoteAuthor"));
        Assert.Equal(1, Scalar("SELECT MAX(FID) FROM TBJPDIR"));
    }

    /// <summary>
    /// Writes a Contents row directly. KeyA and KeyD hold the size with opposite signs, decided by
    /// completed. With 4096 completed, KeyA is -4096 and KeyD is 4096. SourceAttributes is always
    /// 32, and SourceModTime and ModTime share one value.
    /// </summary>
    void Content(long id, string key, long size, long hash, string home, bool completed, string path = null, long ageFlag = 1, long modTime = 0, string sourceKey = null, bool links = false)
    {
        using var db = new SQLiteConnection("Data Source=" + file);
        db.Open();
        var insert = new SQLiteCommand("INSERT INTO Contents (Id, RefCount, IsCompleted, SizeToFree, KeyA, KeyB, KeyC, KeyD, KeyE, KeyF, SourceAttributesValid, SourceAttributes, "
            + "SourceModTime, SourcePath, SourcePathHash, SourceKey, SourceKeyHash, ContentHome, LinksValid, AgeFlag, ModTime) VALUES (@id, 1, @completed, 0, @keyA, @keyB, @key, @size, @home, "
            + "@hash, @valid, 32, @modTime, @path, @pathHash, @sourceKey, @sourceKeyHash, @home, @links, @ageFlag, @modTime)", db);
        foreach (var (name, value) in new (string, object)[] { ("id", id), ("completed", completed), ("keyA", completed ? -size : size), ("keyB", Hash(key)), ("key", key),
            ("size", completed ? size : -size), ("home", home), ("hash", hash), ("valid", path != null), ("modTime", modTime), ("path", path), ("pathHash", path == null ? 0 : Hash(path)),
            ("sourceKey", sourceKey), ("sourceKeyHash", sourceKey == null ? 0 : Hash(sourceKey)), ("links", links), ("ageFlag", ageFlag) })
        {
            // Null path or source key values are stored as SQL NULL.
            insert.Parameters.Add(new SQLiteParameter(name, value ?? DBNull.Value));
        }
        insert.ExecuteNonQuery();
    }

    [Fact]
    public void TheContentStoreCountsReferencesAndFindsEntries()
    {
        // The helper starts each row at RefCount 1.
        Content(1, "k", 4096, 77, "/home", true);
        Content(2, "w", 10, 88, "/home", false, path: "/src/w");

        Assert.Equal(1, Contents.AddContentRef(gates, 1));
        Assert.Equal(0, Contents.AddContentRef(gates, 2));
        Assert.Equal(1, Contents.DropContentRef(gates, 1, 100));
        Assert.Equal(0, Contents.DropContentRef(gates, 1, 100));
        Assert.Equal(100, Scalar("SELECT SizeToFree FROM Contents WHERE Id = 1"));

        Assert.True(Contents.FindContent(gates, "k", 4096, 77, "/home"));
        // A hash that differs by one is enough to miss.
        Assert.False(Contents.FindContent(gates, "k", 4096, 78, "/home"));
        Assert.Equal(2, Scalar("SELECT RefCount FROM Contents WHERE Id = 1"));

        Assert.Null(Contents.AddContent(gates, "w", 10, 89));
        // Only the matching hash returns an action, and the count rises only once it runs.
        Action finish = Contents.AddContent(gates, "w", 10, 88);
        finish();
        Assert.Equal(2, Scalar("SELECT RefCount FROM Contents WHERE Id = 2"));
    }

    [Fact]
    public void ADuplicateContentMatchThrows()
    {
        Content(1, "k", 1, 7, "/h", true, path: "/a");
        // Rows 1 and 2 differ only in source path, so both match the same lookup.
        Content(2, "k", 1, 7, "/h", true);
        Assert.Throws<Exception>(() => Contents.FindContent(gates, "k", 1, 7, "/h"));
        Content(3, "w", 1, 7, "/h", false, path: "/w");
        // Rows 3 and 4 are identical incomplete rows.
        Content(4, "w", 1, 7, "/h", false, path: "/w");
        Assert.StartsWith("Duplicate WIP Contents", Assert.Throws<Exception>(() => Contents.AddContent(gates, "w", 1, 7)).Message);
    }

    [Fact]
    public void TheContentStoreListsEntriesBySource()
    {
        Content(1, "a", 1, 1, "/h", true, path: "/src/a", ageFlag: 2, modTime: 50, sourceKey: "/src", links: true);
        Content(2, "b", 1, 1, "/h", true, path: "/src/b", ageFlag: 2, modTime: 60, sourceKey: "/src");
        Content(3, "c", 1, 1, "/h", true, ageFlag: 2);
        // Link targets read back in the order they were added, with ".." kept as written.
        BlobDat.AddLinkTarget("..", 1);
        BlobDat.AddLinkTarget("t", 1);

        Assert.Equal(1, Contents.FindBySourcePath(gates, "/src/a", 50, 0, false));
        Assert.Null(Contents.FindBySourcePath(gates, "/src/a", 50, 1, false));

        List<ManifestNode> active = Contents.ForeachActiveBySource(2);
        // Row 3 shares the age flag but has no source path, and is not listed.
        Assert.Equal(new[] { 1L, 2L }, active.Select(row => row.IdIfKnown));
        ManifestNode a = active[0];
        Assert.Equal((32u, 50u, "/src/a", "/h", 50L), (a.appData.SourceData.attributes.Value, a.appData.SourceData.modTime.Value, a.appData.sourcePath, a.appData.ContentHome, a.ModTime));
        // Unset columns read back as null.
        Assert.Equal((null, null, null, null), (a.appData.SourceData.target, a.appData.SourceData.length, a.appData.SourceData.attributesPresent, a.appData.relPath));
        Assert.Equal(new[] { "..", "t" }, a.appData.Links.linkTargetPieces);
        // Row 2 was written with links off, so it has no Links at all.
        Assert.Null(active[1].appData.Links);

        Assert.Equal(new[] { 2L }, Contents.ActiveDirTreeBySource(gates, "/src", 2, 1).Select(row => row.IdIfKnown));
        // Row 1 at ModTime 50 is left out. Row 2 at 60 is returned.
        Assert.Equal(new[] { 2L }, Contents.GetChangedContents(gates, 2, 50, "/src/%").Select(row => row.IdIfKnown));
        Assert.Empty(Contents.ForeachActiveBySource(3));
    }

    [Fact]
    public void DirSyncChildrenAndContentLinksUnderOneNumberStayApart()
    {
        DirSyncStore.AddObject(gates, 9, 100, "/c", 1, "a", null);
        DirSyncStore.AddObject(gates, 9, 101, "/c", 2, "b", Contact("Bo"));
        // Content 1 and the first DirSync row can share a number. Each must read back only its own
        // list.
        Content(1, "a", 1, 1, "/h", true, path: "/src/a", sourceKey: "/src", links: true);
        BlobDat.AddLinkTarget("t", 1);
        // A null link target is kept as an entry.
        BlobDat.AddLinkTarget(null, 1);

        Assert.Equal(new[] { "Ann", "Bo" }, ((ContactApplicationData)Assert.Single(DirSyncStore.GetObject(gates, 1, 101, "/c")).appData).Children.Children);
        Assert.Equal(new[] { "t", null }, Assert.Single(Contents.ForeachActiveBySource(1)).appData.Links.linkTargetPieces);
    }

    [Fact]
    public void TheBitsetSetsClearsAndEnumerates()
    {
        var bits = new BitSet(gates, 70);
        bits.Set(gates, 3);
        // 69 is the last position in a set of 70.
        bits.Set(gates, 69);
        bits.Set(gates, 32);
        // Position 32 is set and then cleared, so it must not be listed.
        bits.Clear(gates, 32);
        Assert.Equal(new long[] { 3, 69 }, bits.SetBitPositions(gates));
        // Each position is handed out with the gate left, so the caller may stop at any one.
        Assert.Equal(3, bits.SetBitPositions(gates).First());
        bits.ClearAll();
        Assert.Empty(bits.SetBitPositions(gates));
    }
}
