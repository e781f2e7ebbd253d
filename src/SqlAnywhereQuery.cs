using System;
using System.Data;
using iAnywhere.Data.SQLAnywhere; 

namespace QBSearchUI
{
    /// <summary>
    /// This object represents an implementation of the ADO.NET DbCommand object.  
    /// It wraps DbCommand providing a universal interface across all databases
    /// 
    /// To use the Query object simply call the DBInterface's CreateQueryObject method
    /// 
    /// </summary>
    /// 
    internal class SqlAnywhereQuery : IGenericQuery, IDisposable
    {
        /// <summary>
        /// Constructor for the DbQueryObject class
        /// </summary>
        /// <param name="CommandObject">A non null instance of a SACommand object
        /// </param>
        public SqlAnywhereQuery(SACommand CommandObject)
        {
            // The command is not checked for null here; a null command fails only on first use.
            m_query = CommandObject;
        }
        /// <summary>
        /// Dispose(bool) disposes the command whatever the flag, so this path also disposes it, on
        /// the finalizer thread.
        /// </summary>
        ~SqlAnywhereQuery()
        {
            Dispose(false);
        }
        /// <summary>
        /// Interface method for IDisposable that disposes the local large objects;
        /// </summary>
        public void Dispose()
        {
            // Dispose through the member method, pass true to specify dispose local objects.
            Dispose(true);
            // Tell the GC to not bother using the finalizer because the local large objects have been disposed
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose() calls the Dispose so it can be overridden.  Dispose will clean up
        /// any objects declared in the local object -- in this case the SACommand
        /// </summary>
        /// <param name="disposeManagedResources"></param>
        protected virtual void Dispose(bool disposeManagedResources)
        {
            // process only if mananged and unmanaged resources have
            // not been disposed.
            if (!disposed)
            {
                // dispose managed resources
                // we're explicitly disposeing the query object and associated objects
                // if we don't do this we will have resource leaks if the connection
                // never closes (which it probably will for most of our purposes)
                if (m_query != null)
                {
                    m_query.Dispose();
                // set the member references to null so they are first in line to get GC'ed
                    m_query = null;

                }
                // Set even when m_query was already null, so every later call throws
                // ObjectDisposedException.
                disposed = true;
            }

        }

        /// <summary>
        /// SetQuery sets the query to be used with this object.  
        /// 
        /// This function sets the CommandText contained in the object's CommandObject
        /// </summary>
        /// <param name="queryToSet"></param>

        public void SetQuery(string queryToSet)
        {
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereQuery");
            }
            m_query.CommandText = queryToSet;
        }

        /// <summary>
        /// Interface method to create a string substitution parameter.  The replacement
        /// is accomplished by the underlying Reader object.
        /// 
        /// This method simply adds the parameter to the collection of parameters 
        /// contained in the CommandObject being wrapped.
        /// 
        /// This method is only valid for a SQL statement (select or etc.)
        /// 
        /// </summary>
        /// <param name="parameterName">name of the parameter</param>
        /// <param name="parameterValue">parameter value</param>
        public bool SetParameter(string parameterName, string parameterValue)
        {
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereQuery");
            }
            SAParameter sqlParameter = new SAParameter(parameterName, parameterValue);
            // The statements use positional '?' markers, so the order of SetParameter calls
            // decides which value binds where. This method always returns false.
            m_query.Parameters.Add(sqlParameter);
            return false;
            
        }

        /// <summary>
        /// Interface method to create an integer substitution parameter
        /// </summary>
        /// <param name="parameterName">name of the parameter</param>
        /// <param name="parameterValue">parameter value</param>
        /// <returns></returns>
        public bool SetParameter(string parameterName, int parameterValue)
        {
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereQuery");
            }
            // Passing an int lets the provider infer an integer type instead of text.
            SAParameter sqlParameter = new SAParameter(parameterName, parameterValue);
            m_query.Parameters.Add(sqlParameter);
            return false;
            
        }
        /// <summary>
        /// Only DateTime, String and Int32 are mapped; every other type, such as Decimal, is sent
        /// as VarChar.
        /// </summary>
        SADbType GetDBType(DbType StandardType)
        {
            switch (StandardType)
            {
                case DbType.DateTime:
                    return SADbType.TimeStamp;

                case DbType.String:
                    return SADbType.VarChar;

                case DbType.Int32:
                    return SADbType.Integer;

                default:
                    return SADbType.VarChar;
            }

        }

        /// <summary>
        /// Interface method to create a DbParameter.  This method
        /// allows the users to specify a Database Type from the common Type enumerator.
        /// There is a mapping function from common type to type that the underlying SADbType
        /// supports.
        /// 
        /// If the DbType is not supported, VarChar is used
        /// </summary>
        /// <param name="parameterName">name of the parameter to be replaced</param>
        /// <param name="parameterValue">value of the parameter to be replaced</param>
        /// <param name="databaseType">database type enumerator value</param>
        /// <returns></returns>
        public bool SetParameter(string parameterName, string parameterValue, DbType databaseType )
        {
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereQuery");
            }
            SAParameter adoNetParameter = new SAParameter(parameterName, GetDBType(databaseType));
            adoNetParameter.Value = parameterValue;
            // add the constructed parameter to the collection of name/values
            m_query.Parameters.Add(adoNetParameter);
            return false;
        }
        /// <summary>
        /// Prepares the query on the database
        /// </summary>

        public void Prepare()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereQuery");
            }
            m_query.Prepare();
        }
        /// <summary>
        /// Executes the query and returns its result set -- use this with select statements
        /// </summary>
        /// <returns></returns>
        public IGenericDBResultSet ExecuteReader()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereQuery");
            }
            // The caller owns the returned result set and must dispose it, since it holds the open
            // reader.
            return new SqlAnywhereResultSet(m_query.ExecuteReader());
        }
        /// <summary>
        /// Executes a NonQuery parameterized query against any database
        /// returning the number of rows affected.
        /// 
        /// Use this function for any INSERT, UPDATE or other query that modifies the
        /// database (however note that transactions are not handled through here)
        /// </summary>
        /// <returns>rows affected</returns>
        public int ExecuteNonQuery()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereQuery");
            }
            return m_query.ExecuteNonQuery();
        }
        /// <summary>
        /// ToString returns the contents of the Query.
        /// 
        /// When debugging this would be useful to resolve errors if a query fails
        /// </summary>
        /// <returns></returns>
        public override string ToString()
        {
            // Throws after disposal, so it cannot be used to log a query that has already been
            // disposed.
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereQuery");
            }
            return m_query.CommandText;
        }
        /// <summary>
        /// FixResourceLeak calls wait for pending finalizers. This function will block
        /// until finalizers have finished.
        /// </summary>
        public static void FixResourceLeak()
        {
            // Blocks until the finalizer queue is empty. It does not start a collection, so only
            // objects already queued are finalized.
            GC.WaitForPendingFinalizers();
        }
        /// <summary>
        /// Owned by this wrapper and disposed with it.
        /// </summary>
        private SACommand m_query = null;
        private bool disposed = false;
    }
}
