using System;
using System.Collections;
using iAnywhere.Data.SQLAnywhere;

namespace QBSearchUI
{
    /// <summary>
    /// A database connection that hands out query objects. SearchDbInterface uses it without
    /// knowing which database is behind it.
    /// </summary>
    internal interface IGenericDBInterface : IDisposable
    {
        void Connect(string connectionString);
        void Disconnect();
        IGenericQuery CreateQueryObject();
    }

    /// <summary>
    /// One statement with its parameters, added in the order the statement's placeholders take them.
    /// </summary>
    internal interface IGenericQuery : IDisposable
    {
        void SetQuery(string queryToSet);
        bool SetParameter(string parameterName, string parameterValue);
        bool SetParameter(string parameterName, int parameterValue);
        IGenericDBResultSet ExecuteReader();
        int ExecuteNonQuery();
    }

    /// <summary>
    /// The rows of a query, fetched one at a time as column name to value; null after the last row.
    /// </summary>
    public interface IGenericDBResultSet : IDisposable
    {
        Hashtable FetchHashtable();
        Hashtable FetchObject();
    }

    /// <summary>
    /// A failure of the database layer, with the exception that caused it.
    /// </summary>
    public class GenericDatabaseException : Exception
    {
        public GenericDatabaseException(string message, Exception innerException)
            : base(message, innerException)
        {
        }
    }

    /// <summary>
    /// The SQL Anywhere connection behind SearchDbInterface. Each query object wraps a new command
    /// on the one open connection.
    /// </summary>
    internal class SqlAnywhereDBInterface : IGenericDBInterface
    {
        private SAConnection m_connection;

        public void Connect(string connectionString)
        {
            m_connection = new SAConnection(connectionString);
            m_connection.Open();
        }

        public void Disconnect()
        {
            if (m_connection != null)
            {
                m_connection.Close();
            }
        }

        public IGenericQuery CreateQueryObject()
        {
            return new SqlAnywhereQuery(m_connection.CreateCommand());
        }

        public void Dispose()
        {
            if (m_connection != null)
            {
                m_connection.Dispose();
                m_connection = null;
            }
        }
    }
}
