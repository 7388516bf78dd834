/*
 * Runs directory-path statements against one static SQLite connection shared by all callers.
 * SetConn must be called first: it stores the connection and seeds the id counter from a scalar
 * query. InsertDirPath then takes the next id from that counter for each row.
 * GetDirpathsByCompilePF reads path strings back, binding compilePF under the same parameter name
 * the insert uses.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Text;
using System.Threading;
using Libs.Common;
using Libs.Common.Model;
using Libs.Common.Model.DirModel;
using TalveLor.SettingsBackgroundForm.Global;
using TalveLor.Common;

namespace TalveLor.Common.DatabaseUtil
{
    internal static class SqliteDatabaseUtil
    {
        private static SQLiteConnection sConnection = null;
        private static long id = -1;

        internal static void SetConn(SQLiteConnection conn)
        {
            sConnection = conn;
            using (SQLiteCommand command = new SQLiteCommand(Consts.INSERT_DIRPATH__GET_MAXID, sConnection))
            {
                var result = command.ExecuteScalar();
                // A DBNull result resets the counter to -1, so the first InsertDirPath uses 0.
                // Otherwise a returned 41 makes the next insert use 42.
                id = DBNull.Value.Equals(result) ? -1L : Int64.Parse(result.ToString());
            }
        }
        internal static bool InsertDirPath(string dirpath, long compilePF)
        {
            // Interlocked.Increment gives concurrent callers distinct ids. The counter advances
            // before the statement runs, so an insert that affects no row or throws still uses up
            // its id.
            var idTmp = Interlocked.Increment(ref id);
            using (SQLiteCommand command = new SQLiteCommand(Consts.INSERT_DIRPATH__INSERT_ROW1, sConnection))
            {
                command.Parameters.Add(new SQLiteParameter(Consts.INSERT_DIRPATH__INSERT_ROW1__TBJPDIR__FPATH, (dirpath != null) ? (dirpath) : DBNull.Value));
                command.Parameters.Add(new SQLiteParameter(Consts.INSERT_DIRPATH__INSERT_ROW1__TBDIRCOMPILEPF__COMPILEPF, compilePF));
                command.Parameters.Add(new SQLiteParameter(Consts.INSERT_DIRPATH__INSERT_ROW1__TBJPDIR__FID, idTmp));
                return (command.ExecuteNonQuery() > 0);
            }
        }
        internal static List<string> GetDirpathsByCompilePF(long compilePF)
        {
            var result = new List<string>();
            using (SQLiteCommand command = new SQLiteCommand(Consts.GET_DIRPATHS_BY_COMPILEPF, sConnection))
            {
                command.Parameters.Add(new SQLiteParameter(Consts.INSERT_DIRPATH__INSERT_ROW1__TBDIRCOMPILEPF__COMPILEPF, compilePF));
                using (SQLiteDataReader row = command.ExecuteReader())
                {
                    while (row.Read())
                    {
                        string FPATH = null;
                        // A NULL path column becomes a null list entry rather than being skipped,
                        // so the returned list can contain nulls. No matching row gives an empty
                        // list.
                        FPATH = (row.IsDBNull(0)) ? null : row.GetString(0);
                        var FID = row.GetInt64(1);
                        result.Add(FPATH);
                    }
                }
            }
            return result;
        }
    }
}
