/*
 * Reads signatures and audit entries for one parameter set from a SQLite file. Each query opens
 * its own connection through Open, which first runs the schema so that both tables exist even in a
 * new file, and closes it when the query ends. Nothing is held between calls, so the methods can
 * be called in any order.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SQLite;
using System.IO;
using LanroVel.Models;

namespace LanroVel.Utils
{
    /// <summary>
    /// The program's SQLite database of signatures and audit entries, per parameter set. Its file
    /// is the setting "DatabaseFile" (LanroVel.exe.config), by default LanroVel.db beside the program.
    /// </summary>
    public class Db
    {
        /// <summary>
        /// Both statements use IF NOT EXISTS, so running them on every Open does nothing once the
        /// tables are there; ParameterId ties each row to its set.
        /// </summary>
        private const string Schema =
            "CREATE TABLE IF NOT EXISTS SignInfo (Id INTEGER PRIMARY KEY AUTOINCREMENT, ParameterId INTEGER NOT NULL, Username TEXT, Fullname TEXT, Meaning TEXT, Time DATETIME);" +
            "CREATE TABLE IF NOT EXISTS UserLog (Id INTEGER PRIMARY KEY AUTOINCREMENT, ParameterId INTEGER NOT NULL, Username TEXT, CreatedAt DATETIME, Action TEXT, Details TEXT);";

        /// <summary>
        /// Read once for each Db instance when it is built; with no setting, the file sits in the
        /// program's base directory.
        /// </summary>
        public readonly string FilePath = ConfigurationManager.AppSettings["DatabaseFile"] ?? Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "LanroVel.db");

        /// <summary>The set's signatures in the order they were made, numbered from 1.</summary>
        public List<SignInfo> GetAllSignInfos(int parameterID)
        {
            var list = new List<SignInfo>();
            using (SQLiteConnection connection = Open())
            using (var command = new SQLiteCommand("SELECT Username, Fullname, Meaning, Time FROM SignInfo WHERE ParameterId = @id ORDER BY Time, Id", connection))
            {
                command.Parameters.AddWithValue("@id", parameterID);
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        // Index counts rows as they are read, so it follows the ORDER BY and not
                        // the stored Id. Rows at 10:00 and 09:00 come back with 1 for the 09:00
                        // row and 2 for the 10:00 row; equal times fall back to insertion order
                        // through Id.
                        list.Add(new SignInfo { Index = list.Count + 1, Username = reader.GetString(0), Fullname = reader.GetString(1), Meaning = reader.GetString(2), Time = reader.GetDateTime(3) });
                    }
                }
            }
            return list;
        }

        /// <summary>A user's audit entries for a set, oldest first.</summary>
        public List<UserLog> GetUserLogs(string username, int parameterID)
        {
            var list = new List<UserLog>();
            using (SQLiteConnection connection = Open())
            using (var command = new SQLiteCommand("SELECT CreatedAt, Username, Action, Details FROM UserLog WHERE ParameterId = @id AND Username = @user ORDER BY CreatedAt, Id", connection))
            {
                command.Parameters.AddWithValue("@id", parameterID);
                // Both filters apply, so another user's entries for the same set are left out.
                command.Parameters.AddWithValue("@user", username);
                using (SQLiteDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        list.Add(new UserLog { CreatedAt = reader.GetDateTime(0), Username = reader.GetString(1), Action = reader.GetString(2), Details = reader.GetString(3) });
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns an open connection that the caller owns and must dispose, as both queries do
        /// with using.
        /// </summary>
        private SQLiteConnection Open()
        {
            var connection = new SQLiteConnection("Data Source=" + FilePath);
            connection.Open();
            using (var command = new SQLiteCommand(Schema, connection))
            {
                command.ExecuteNonQuery();
            }
            return connection;
        }
    }
}
