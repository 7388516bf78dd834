/*
 * Stores and reads author names in a NoteAuthor table of a SQLite database, each row tied to a
 * list sequence number. Connect must run first. It keeps the connection in a static field and
 * seeds the id counter from the largest stored id, and Insert then bumps that counter for every
 * new row. SelectNoteAuthors returns the names for one list sequence. All state is static, so one
 * connection and one counter serve the whole process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Threading;
using TalveLor.App.Data;
using System.Data.SQLite;
using System.Data.Common;

namespace TalveLor
{
    /*!
     * @brief 標注の作者名データベースクラス
     */
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2120:simpleLiteralMustBeAnonymous", Justification = "それぞれの SQL 文についてリテラルを匿名化するかどうかその都度判断する。")]
    internal static class NoteAuthorData
    {
        #region フィールド

        /*!
         * @brief SQLite データベースのコネクション
         */
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "data パッケージの外から SQLite データベースにアクセスすることはないので問題ない。")]
        private static SQLiteConnection connection = null;

        /*!
         * @brief 標注作者 ID の出現回数カウンタ
         */
        private static long noteAuthorIdCounter = -1;

        #endregion

        #region メソッド

        /*!
         * @brief データベースのコネクションを接続する。
         * @param[in]  connection  SQLite データベースのコネクション
         */
        internal static void Connect(SQLiteConnection connection)
        {
            NoteAuthorData.connection = connection;

            using (SQLiteCommand selectLastNoteAuthorId = new SQLiteCommand("SELECT MAX(NoteAuthorId) FROM NoteAuthor", NoteAuthorData.connection))
            {
                var result = selectLastNoteAuthorId.ExecuteScalar();
                // MAX over an empty table yields NULL, which comes back as DBNull, so the counter
                // stays -1 and the first Insert gets id 0. If the stored ids go up to 41, the
                // counter becomes 41 and the next Insert gets 42.
                NoteAuthorData.noteAuthorIdCounter = DBNull.Value.Equals(result) ? -1 : long.Parse(result.ToString());
            }
        }

        /*!
         * @brief 標注作者名を標注データベースに Insert する。
         * @param[in]  name          作者名
         * @param[in]  listSequence  リスト シーケンス番号
         * @return  1 行以上挿入できた場合は true
         */
        internal static bool Insert(string name, long listSequence)
        {
            // Interlocked.Increment gives concurrent inserts distinct ids. The id is taken before
            // the insert runs, so an insert that fails leaves a gap in the sequence.
            long noteAuthorId = Interlocked.Increment(ref NoteAuthorData.noteAuthorIdCounter);

            using (SQLiteCommand insertNoteAuthor = new SQLiteCommand("INSERT INTO NoteAuthor(Name, NoteAuthorId, ListSequence) VALUES(@Name, @NoteAuthorId, @ListSequence)", NoteAuthorData.connection))
            {
                // A null name is written as SQL NULL through DBNull.Value rather than as a null
                // parameter value.
                insertNoteAuthor.Parameters.Add(new SQLiteParameter("@Name", (name != null) ? name : DBNull.Value));
                insertNoteAuthor.Parameters.Add(new SQLiteParameter("@NoteAuthorId", noteAuthorId));
                insertNoteAuthor.Parameters.Add(new SQLiteParameter("@ListSequence", listSequence));
                // Returns true when at least one row was written. SQL errors surface as
                // exceptions, not as a false result.
                return insertNoteAuthor.ExecuteNonQuery() > 0;
            }
        }

        /*!
         * @brief 標注リストシーケンス番号をキーに、標注作者名群情報を読み出す。
         * @param[in]  listSequence  標注リストのシーケンス番号
         * @return  標注作者リスト
         */
        internal static List<string> SelectNoteAuthors(long listSequence)
        {
            var noteAuthors = new List<string>();

            using (SQLiteCommand selectNoteAuthor = new SQLiteCommand("SELECT Name, NoteAuthorId FROM NoteAuthor WHERE ListSequence = @ListSequence", NoteAuthorData.connection))
            {
                selectNoteAuthor.Parameters.Add(new SQLiteParameter("@ListSequence", listSequence));

                using (SQLiteDataReader reader = selectNoteAuthor.ExecuteReader())
                {
                    // No ORDER BY is given, so names come back in whatever order SQLite reads the
                    // rows. A sequence with no rows gives an empty list, not null.
                    while (reader.Read())
                    {
                        string noteAuthor = null;
                        // A NULL name stays a null entry in the list, so the list has one entry
                        // per matching row.
                        noteAuthor = reader.IsDBNull(0) ? null : reader.GetString(0);

                        #pragma warning disable 168
                        long noteAuthorId = reader.GetInt64(1);
                        #pragma warning restore 168

                        noteAuthors.Add(noteAuthor);
                    }
                }
            }

            return noteAuthors;
        }

        #endregion
    }
}
