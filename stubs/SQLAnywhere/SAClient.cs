// Stand-in for the SQL Anywhere ADO.NET provider (iAnywhere.Data.SQLAnywhere) and server over SQLite.
// These are the client classes the search panel calls; the statements are translated by SAServer.
using System;
using System.Collections.Generic;
using System.IO;
using Microsoft.Data.Sqlite;

namespace iAnywhere.Data.SQLAnywhere
{
    /// <summary>Parameter types the panel uses.</summary>
    public enum SADbType
    {
        Integer,
        TimeStamp,
        VarChar
    }

    /// <summary>A connection to the company database file named by DBF in the connection string.</summary>
    public sealed class SAConnection : IDisposable
    {
        static SAConnection()
        {
            SQLitePCL.raw.SetProvider(new SQLitePCL.SQLite3Provider_e_sqlite3());
        }

        private readonly string connectionString;
        private SqliteConnection connection;

        public SAConnection(string connectionString)
        {
            this.connectionString = connectionString ?? string.Empty;
        }

        /// <summary>Opens the database file (created if missing) and creates the search objects when missing.</summary>
        public void Open()
        {
            if (connection != null)
            {
                throw new InvalidOperationException("The connection is already open.");
            }
            string file = GetDatabaseFile(connectionString);
            var builder = new SqliteConnectionStringBuilder
            {
                DataSource = Path.GetFullPath(file),
                Mode = SqliteOpenMode.ReadWriteCreate,
                Pooling = false
            };
            var opened = new SqliteConnection(builder.ToString());
            try
            {
                opened.Open();
                SAServer.Initialize(opened);
            }
            catch
            {
                opened.Dispose();
                throw;
            }
            connection = opened;
        }

        public void Close()
        {
            if (connection != null)
            {
                connection.Dispose();
                connection = null;
            }
        }

        public void Dispose()
        {
            Close();
        }

        public SACommand CreateCommand()
        {
            return new SACommand(this);
        }

        internal SqliteConnection OpenConnection
        {
            get
            {
                if (connection == null)
                {
                    throw new InvalidOperationException("The connection is not open.");
                }
                return connection;
            }
        }

        /// <summary>Reads DBF (or DatabaseFile) from "key=value;key=value"; keys are case-insensitive.</summary>
        private static string GetDatabaseFile(string text)
        {
            foreach (string part in text.Split(';'))
            {
                int eq = part.IndexOf('=');
                if (eq <= 0)
                {
                    continue;
                }
                string key = part.Substring(0, eq).Trim();
                string value = part.Substring(eq + 1).Trim();
                if (value.Length >= 2 && (value[0] == '"' || value[0] == '\'') && value[value.Length - 1] == value[0])
                {
                    value = value.Substring(1, value.Length - 2);
                }
                if ((string.Equals(key, "DBF", StringComparison.OrdinalIgnoreCase)
                     || string.Equals(key, "DatabaseFile", StringComparison.OrdinalIgnoreCase))
                    && value.Length > 0)
                {
                    return value;
                }
            }
            throw new ArgumentException("The connection string names no database file (DBF=...).");
        }
    }

    /// <summary>One statement; '?' placeholders take the parameters in the order they were added.</summary>
    public sealed class SACommand : IDisposable
    {
        private readonly SAConnection connection;
        private readonly SAParameterCollection parameters = new SAParameterCollection();

        internal SACommand(SAConnection connection)
        {
            this.connection = connection;
        }

        public string CommandText { get; set; }

        public SAParameterCollection Parameters
        {
            get { return parameters; }
        }

        public void Prepare()
        {
        }

        public int ExecuteNonQuery()
        {
            return Run(connection.OpenConnection, Translate());
        }

        public SADataReader ExecuteReader()
        {
            SqliteConnection db = connection.OpenConnection;
            SAStatement statement = Translate();
            if (statement.InTransaction)
            {
                // A procedure call: run it, it returns no result set.
                Run(db, statement);
                return new SADataReader(null, null);
            }
            SqliteCommand command = CreateSqliteCommand(db, statement, null);
            try
            {
                return new SADataReader(command.ExecuteReader(), command);
            }
            catch
            {
                command.Dispose();
                throw;
            }
        }

        public void Dispose()
        {
        }

        private static int Run(SqliteConnection db, SAStatement statement)
        {
            using (SqliteTransaction transaction = statement.InTransaction ? db.BeginTransaction() : null)
            using (SqliteCommand command = CreateSqliteCommand(db, statement, transaction))
            {
                int rows = command.ExecuteNonQuery();
                if (transaction != null)
                {
                    transaction.Commit();
                }
                return statement.InTransaction ? Math.Max(rows, 0) : rows;
            }
        }

        private SAStatement Translate()
        {
            var values = new List<object>();
            for (int i = 0; i < parameters.Count; i++)
            {
                values.Add(parameters[i].Value);
            }
            return SAServer.Translate(CommandText ?? string.Empty, values);
        }

        private static SqliteCommand CreateSqliteCommand(SqliteConnection db, SAStatement statement, SqliteTransaction transaction)
        {
            SqliteCommand command = db.CreateCommand();
            command.CommandText = statement.Sql;
            command.Transaction = transaction;
            for (int i = 0; i < statement.Args.Count; i++)
            {
                command.Parameters.AddWithValue("@p" + i, statement.Args[i] ?? DBNull.Value);
            }
            return command;
        }
    }

    /// <summary>A named value; the name is informational, binding is by position.</summary>
    public sealed class SAParameter
    {
        public SAParameter(string name, object value)
        {
            ParameterName = name;
            Value = value;
            SADbType = value is int || value is long ? SADbType.Integer
                : value is DateTime ? SADbType.TimeStamp : SADbType.VarChar;
        }

        public SAParameter(string name, SADbType type)
        {
            ParameterName = name;
            SADbType = type;
        }

        public string ParameterName { get; set; }

        public SADbType SADbType { get; set; }

        public object Value { get; set; }
    }

    public sealed class SAParameterCollection
    {
        private readonly List<SAParameter> items = new List<SAParameter>();

        public SAParameter Add(SAParameter parameter)
        {
            if (parameter == null)
            {
                throw new ArgumentNullException("parameter");
            }
            items.Add(parameter);
            return parameter;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public SAParameter this[int index]
        {
            get { return items[index]; }
        }

        public void Clear()
        {
            items.Clear();
        }
    }

    /// <summary>Forward-only rows of a result set; NULL comes back as DBNull.</summary>
    public sealed class SADataReader : IDisposable
    {
        private SqliteDataReader reader;
        private SqliteCommand command;

        internal SADataReader(SqliteDataReader reader, SqliteCommand command)
        {
            this.reader = reader;
            this.command = command;
        }

        public int FieldCount
        {
            get { return reader == null ? 0 : reader.FieldCount; }
        }

        public string GetName(int ordinal)
        {
            return Reader.GetName(ordinal);
        }

        public int GetOrdinal(string name)
        {
            return Reader.GetOrdinal(name);
        }

        public bool Read()
        {
            return reader != null && reader.Read();
        }

        public object GetValue(int ordinal)
        {
            return Reader.GetValue(ordinal);
        }

        public bool IsDBNull(int ordinal)
        {
            return Reader.IsDBNull(ordinal);
        }

        public void Close()
        {
            Dispose();
        }

        public void Dispose()
        {
            if (reader != null)
            {
                reader.Dispose();
                reader = null;
            }
            if (command != null)
            {
                command.Dispose();
                command = null;
            }
        }

        private SqliteDataReader Reader
        {
            get
            {
                if (reader == null)
                {
                    throw new InvalidOperationException("The reader has no result set or is closed.");
                }
                return reader;
            }
        }
    }
}
