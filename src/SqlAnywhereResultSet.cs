using System;
using System.IO; // file streams
using System.Resources;
using System.Globalization;  // support for CultureInfo for resource managers
using System.Reflection;     // support for resource manager exception handling
using System.Collections;
using System.Data;
using iAnywhere.Data.SQLAnywhere; 

namespace QBSearchUI
{
    /// <summary>
    /// SqlAnywhereResultSet.  This object implements the IGenericDBResultSet interace
    /// </summary>
    /// <param name="resultSet">non null result set from a
    /// DbDataReader's Execute() call</param>
    /// 
    public class SqlAnywhereResultSet : IGenericDBResultSet, IDisposable
    {
        [CLSCompliant(false)]
        public SqlAnywhereResultSet(SADataReader resultSet)
        {
            // check to make sure the result set being passed in isn't null
            if (resultSet != null)
            {
                // assign the result set to the local member
                m_resultSet = resultSet;

                // get the number of columns returned from the select statment
                // and set the local member to this value.  This speeds up
                // the FetchObject function.
                m_resultSetColumns = new string[m_resultSet.FieldCount];
                // Column names are read once here; FetchObject reuses them for every row.
                for (int col = 0; col < m_resultSet.FieldCount; col++)
                {
                    m_resultSetColumns[col] = m_resultSet.GetName(col);
                }
            }
            else
            {
                //get exceptions from the dlls resource file
                ResourceManager rm = new ResourceManager("GenericDatabaseExceptions",
                    Assembly.GetExecutingAssembly());

                // throw the custom exception constructed with the exception
                // information for this dll
                throw new GenericDatabaseException(rm.GetString("nullResultSet", CultureInfo.CurrentUICulture), new ArgumentNullException("resultSet"));
            }

        }
        /// <summary>
        /// FetchHashtable is an interface method from IGenericDBResult set.  It simply calls FetchObject
        /// and returns the object. This is here for backwards
        /// compatibility.
        /// </summary>
        /// <returns></returns>

        public Hashtable FetchHashtable()
        {
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereResultSet");
            }
            return FetchObject();
        }
        /// <summary>
        /// Normal destructor to clean up object
        /// </summary>
        ~SqlAnywhereResultSet()
        {
            // The reader is disposed even on this path, because Dispose(bool) does not check the
            // flag before disposing it.
            Dispose(false);
        }

        /// <summary>
        /// Interface method for IDisposable that disposes the result set
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Dispose overloaded method.
        /// </summary>
        /// <param name="disposeManagedResources"></param>
        protected virtual void Dispose(bool disposeManagedResources)
        {

            // process only if mananged and unmanaged resources have
            // not been disposed.
            if (!disposed)
            {
                // dispose managed resources
                if (disposeManagedResources)
                {
                    // free the columnns string array of references
                    // this is an unnecessary operation because the entire object is
                    // nulled out later anyway -- but then again it doesn't hurt
                    m_resultSetColumns = null;
                }

                // dispose unmanaged resources
                if (m_resultSet != null)
                {
                    // Runs whether disposeManagedResources is true or false.
                    m_resultSet.Dispose();
                // Set the member references to null so they are first in line to get GC'ed
                    m_resultSet = null;

                }
                // After this, FetchHashtable and FetchObject throw ObjectDisposedException.
                disposed = true;
            }
        } // end Dispose()
        
        /// <summary>
        /// FetchObject fetches a single record from the result set creating a hashtable
        /// with the columns NAMES as the hashtable's keys and the values of the table's
        /// cell's as the Hashtable's value.  The result set can be iterated through
        /// by repeatedly calling this method until it returns null.
        /// 
        /// The column names are read once when the object is constructed
        /// </summary>
        /// <returns></returns>
        public Hashtable FetchObject()
        {
            // Each call advances the reader by one row; the rows cannot be read again.
            if (disposed)
            {
                throw new ObjectDisposedException("SqlAnywhereResultSet");
            }
            // build a new hashtable with the number of columns in the field count
            // this initializes the hashtable to have the exact size of the number of columns
            Hashtable hashResult = (new Hashtable(m_resultSet.FieldCount));

            // fetch the row and if we got a row back
            if (m_resultSet.Read() == true)
            {
                // build a hashtable with the column name as the key
                // and row value as the hashtable's value
                foreach (string colName in m_resultSetColumns)
                {
                    // GetOrdinal returns the first column with a given name, so duplicate column
                    // names collapse into one key holding the first column's value.
                    int ord = m_resultSet.GetOrdinal(colName);
                    // Every value comes back as text: numbers and dates use their ToString form,
                    // and DBNull becomes an empty string.
                    hashResult[colName] = m_resultSet.GetValue(ord).ToString();
                }
            }
            else
            {
                // no rows were available through the result set.  Returning null 
                // allows the user to check for null (as opposed to
                // returning the hashtable with no elements)
                hashResult = null;
            }
            // Null means no more rows; a returned table always holds one entry per distinct column
            // name.
            return hashResult;
        }
        private SADataReader  m_resultSet = null;		    // local pointer to the result set
        private string[] m_resultSetColumns = null;	// string arrary of column names read
                                                    // when the object is constructed
        private bool disposed = false;

    }
}
