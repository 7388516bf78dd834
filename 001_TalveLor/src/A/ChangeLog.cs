/*
 * Records changes in a SQLite database through one shared static connection, each tagged with a
 * stamp taken from a counter seeded from the database. Initialize must run first, because
 * AddChange and GetParents use the connection it stores and AddChange increments the stamp it
 * loads.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Threading;
namespace A {
	static class ChangeLog {
		private static SQLiteConnection connection = null;
		private static long lastStamp = -1;
		internal static void Initialize(SQLiteConnection db) {
			connection = db;
			using (SQLiteCommand cmd = new SQLiteCommand(AR.A(33564), connection)) {
				object value = cmd.ExecuteScalar();
				// A database NULL leaves the counter at -1, so the first AddChange gets stamp 0.
				lastStamp = DBNull.Value.Equals(value) ? -1 : long.Parse(value.ToString());
			}
		}
		internal static bool AddChange(string parent, long size) {
			// Interlocked gives concurrent callers distinct stamps, and a stamp is used up even
			// when the insert affects no rows.
			var stamp = Interlocked.Increment(ref lastStamp);
			using (SQLiteCommand cmd = new SQLiteCommand(AR.A(33651), connection)) {
				// A null parent is stored as database NULL.
				cmd.Parameters.Add(new SQLiteParameter(AR.A(11644), parent == null ? DBNull.Value : parent));
				cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), size));
				cmd.Parameters.Add(new SQLiteParameter(AR.A(5270), stamp));
				return cmd.ExecuteNonQuery() > 0;
			}
		}
		internal static List<string> GetParents(long id) {
			var result = new List<string>();
			using (var cmd = new SQLiteCommand(AR.A(34089), connection)) {
				cmd.Parameters.Add(new SQLiteParameter(AR.A(11671), id));
				using (var reader = cmd.ExecuteReader()) {
					while (reader.Read()) {
						string parentId = null;
						// NULL parents come back as null entries, so callers must allow nulls in
						// the list.
						parentId = reader.IsDBNull(0) ? null : reader.GetString(0);
						reader.GetInt64(1);
						result.Add(parentId);
					}
				}
			}
			return result;
		}
	}
}
