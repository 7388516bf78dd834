using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
/// <summary>
/// Contents' link store: the target pieces of a linked Contents row, kept under its Id in the
/// order they were added.
/// </summary>
internal static class BlobDat {
  private static SQLiteConnection dbCon = null; // the connection Contents shares
  private static long lastId = -1;  // last piece Id handed out, -1 if unset
  internal static void Initialize(SQLiteConnection dbConArg) {
    dbCon = dbConArg;
    using (var dbCmd = new SQLiteCommand("SELECT MAX(Id) FROM LinkTargets", dbCon)) {
      var result = dbCmd.ExecuteScalar();
      lastId = (DBNull.Value.Equals(result)) ? -1 : long.Parse(result.ToString());
    }
  }
  internal static void AddLinkTarget(string piece, long contentId) {
    using (var dbCmd = new SQLiteCommand("INSERT INTO LinkTargets (Id, ContentId, Piece) VALUES (@id, @contentId, @piece)", dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("id", Interlocked.Increment(ref lastId)));
      dbCmd.Parameters.Add(new SQLiteParameter("contentId", contentId));
      dbCmd.Parameters.Add(new SQLiteParameter("piece", (piece != null) ? piece : DBNull.Value));
      dbCmd.ExecuteNonQuery();
    }
  }
  // a null piece comes back as null
  internal static List<string> LinkTarget(long contentId) {
    var result = new List<string>();
    using (var dbCmd = new SQLiteCommand("SELECT Piece FROM LinkTargets WHERE ContentId=@contentId ORDER BY Id", dbCon)) {
      dbCmd.Parameters.Add(new SQLiteParameter("contentId", contentId));
      using (var dbRdr = dbCmd.ExecuteReader()) {
        while (dbRdr.Read()) {
          result.Add((!dbRdr.IsDBNull(0)) ? dbRdr.GetString(0) : null);
        }
      }
    }
    return result;
  }
}
