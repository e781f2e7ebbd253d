// Stand-in for the SQL Anywhere ADO.NET provider (iAnywhere.Data.SQLAnywhere) and server over SQLite.
// These are the client classes the search panel calls; the statements are translated by SAServer.
using System;
using System.Collections.Generic;
using System.Data.Common;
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

        private readonly string file;
        private SqliteConnection connection;

        public SAConnection(string connectionString)
        {
            file = (string)new DbConnectionStringBuilder { ConnectionString = connectionString }["DBF"];
        }

        /// <summary>Opens the database file (created if missing) and creates the search objects when missing.</summary>
        public void Open()
        {
            connection = new SqliteConnection(new SqliteConnectionStringBuilder { DataSource = file, Pooling = false }.ToString());
            connection.Open();
            SAServer.Initialize(connection);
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
            return new SACommand(connection.CreateCommand());
        }
    }

    /// <summary>One statement; '?' placeholders take the parameters in the order they were added.</summary>
    public sealed class SACommand : IDisposable
    {
        private readonly SqliteCommand command;
        private readonly SAParameterCollection parameters = new SAParameterCollection();

        internal SACommand(SqliteCommand command)
        {
            this.command = command;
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
            Translate();
            return command.ExecuteNonQuery();
        }

        public SADataReader ExecuteReader()
        {
            Translate();
            return new SADataReader(command.ExecuteReader());
        }

        public void Dispose()
        {
            command.Dispose();
        }

        /// <summary>Sets the SQLite text and binds its @p0, @p1, ...</summary>
        private void Translate()
        {
            var values = new List<object>();
            foreach (SAParameter parameter in parameters.Items)
            {
                values.Add(parameter.Value);
            }
            command.CommandText = SAServer.Translate(CommandText, values);
            for (int i = 0; i < values.Count; i++)
            {
                command.Parameters.AddWithValue("@p" + i, values[i] ?? DBNull.Value);
            }
        }
    }

    /// <summary>A value; the name and type are informational, binding is by position.</summary>
    public sealed class SAParameter
    {
        public SAParameter(string name, object value)
        {
            Value = value;
        }

        public SAParameter(string name, SADbType type)
        {
        }

        public object Value { get; set; }
    }

    public sealed class SAParameterCollection
    {
        internal readonly List<SAParameter> Items = new List<SAParameter>();

        public void Add(SAParameter parameter)
        {
            Items.Add(parameter);
        }
    }

    /// <summary>Forward-only rows of a result set; NULL comes back as DBNull.</summary>
    public sealed class SADataReader : IDisposable
    {
        private readonly SqliteDataReader reader;

        internal SADataReader(SqliteDataReader reader)
        {
            this.reader = reader;
        }

        public int FieldCount
        {
            get { return reader.FieldCount; }
        }

        public string GetName(int ordinal)
        {
            return reader.GetName(ordinal);
        }

        public int GetOrdinal(string name)
        {
            return reader.GetOrdinal(name);
        }

        public bool Read()
        {
            return reader.Read();
        }

        public object GetValue(int ordinal)
        {
            return reader.GetValue(ordinal);
        }

        public void Dispose()
        {
            reader.Dispose();
        }
    }
}
