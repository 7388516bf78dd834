/*
 * Stores and reads notes (title, URI, date and progress) in a Note table of a SQLite database,
 * each row keyed to a list sequence number. It follows the same pattern as NoteAuthorData but
 * keeps its own connection field and its own counter. Connect must be called before the other
 * methods: it keeps the connection and seeds the counter from the largest stored NoteId. Insert
 * bumps that counter for each new row. SelectNotes rebuilds Note objects for one list sequence.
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
     * @brief 標注データベースクラス
     */
    [SuppressMessage("StyleCopPlus.StyleCopPlusRules", "SP2120:simpleLiteralMustBeAnonymous", Justification = "それぞれの SQL 文についてリテラルを匿名化するかどうかその都度判断する。")]
    internal static class NoteData
    {
        #region フィールド

        /*!
         * @brief SQLite データベースのコネクション
         */
        [SuppressMessage("Microsoft.Security", "CA2104:DoNotDeclareReadOnlyMutableReferenceTypes", Justification = "data パッケージの外から SQLite データベースにアクセスすることはないので問題ない。")]
        private static SQLiteConnection connection = null;

        /*!
         * @brief 標注 ID の出現回数カウンタ
         */
        private static long noteIdCounter = -1;

        #endregion

        #region メソッド

        /*!
         * @brief データベースのコネクションを接続する。
         * @param[in]  connection  SQLite データベースのコネクション
         */
        internal static void Connect(SQLiteConnection connection)
        {
            NoteData.connection = connection;

            using (SQLiteCommand selectLastNoteId = new SQLiteCommand("SELECT MAX(NoteId) FROM Note", NoteData.connection))
            {
                var result = selectLastNoteId.ExecuteScalar();
                // An empty table makes MAX return NULL (DBNull), which leaves the counter at -1,
                // so the first note gets id 0. If the highest stored id is 9, the next Insert gets
                // 10.
                NoteData.noteIdCounter = DBNull.Value.Equals(result) ? -1 : long.Parse(result.ToString());
            }
        }

        /*!
         * @brief 標注を標注データベースに Insert する。
         * @param[in]  note          標注データ構造体
         * @param[in]  listSequence  リスト シーケンス番号
         * @return  1 行以上挿入できた場合は true
         */
        internal static bool Insert(Note note, long listSequence)
        {
            // The id is claimed atomically before the insert, so parallel callers in this process
            // get distinct ids. An insert that throws still uses up its id.
            long noteId = Interlocked.Increment(ref NoteData.noteIdCounter);

            using (SQLiteCommand insertNote = new SQLiteCommand("INSERT INTO Note(Title, Uri, Date, Progress, NoteId, ListSequence) VALUES(@Title, @Uri, @Date, @Progress, @NoteId, @ListSequence)", NoteData.connection))
            {
                // A null note, or any unset field, is written as SQL NULL. So Insert(null, n)
                // still adds a row in which only the id and the list sequence are filled.
                insertNote.Parameters.Add(new SQLiteParameter("@Title", (note != null && note.Title != null) ? note.Title : DBNull.Value));
                insertNote.Parameters.Add(new SQLiteParameter("@Uri", (note != null && note.Uri != null) ? note.Uri : DBNull.Value));
                insertNote.Parameters.Add(new SQLiteParameter("@Progress", (note != null && note.Progress.HasValue) ? note.Progress : DBNull.Value));
                insertNote.Parameters.Add(new SQLiteParameter("@Date", (note != null && note.Date.HasValue) ? note.Date : DBNull.Value));
                insertNote.Parameters.Add(new SQLiteParameter("@NoteId", noteId));
                insertNote.Parameters.Add(new SQLiteParameter("@ListSequence", listSequence));
                // Reports true when the statement changed at least one row. Database errors
                // propagate as exceptions.
                return insertNote.ExecuteNonQuery() > 0;
            }
        }

        /*!
         * @brief 標注リストシーケンス番号をキーに、標注群情報を読み出す。
         * @param[in]  listSequence  標注リストのシーケンス番号
         * @return  標注データ構造体リスト
         */
        internal static List<Note> SelectNotes(long listSequence)
        {
            var notes = new List<Note>();

            using (SQLiteCommand selectNote = new SQLiteCommand("SELECT Title, Uri, Progress, Date, NoteId FROM Note WHERE ListSequence = @ListSequence", NoteData.connection))
            {
                selectNote.Parameters.Add(new SQLiteParameter("@ListSequence", listSequence));

                using (SQLiteDataReader reader = selectNote.ExecuteReader())
                {
                    // Rows come back in SQLite's own order, since no ORDER BY is given. A sequence
                    // with no notes yields an empty list.
                    while (reader.Read())
                    {
                        Note note = new Note();
                        // Each nullable column is checked with IsDBNull first, because GetString
                        // and GetInt32 throw on a NULL value.
                        note.Title = reader.IsDBNull(0) ? null : reader.GetString(0);
                        note.Uri = reader.IsDBNull(1) ? null : reader.GetString(1);
                        note.Progress = reader.IsDBNull(2) ? null : (byte?)reader.GetInt32(2);
                        note.Date = reader.IsDBNull(3) ? null : (byte?)reader.GetInt32(3);
                        #pragma warning disable 168
                        long noteId = reader.GetInt64(4);
                        #pragma warning restore 168

                        notes.Add(note);
                    }
                }
            }

            return notes;
        }
        #endregion
    }
}
