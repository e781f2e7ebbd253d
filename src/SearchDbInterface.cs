/*
 * Runs the search feature's database work over one SQL Anywhere connection: keyword search over
 * the materialized view, reading and changing the idle-refresh event, refreshing the view, and
 * storing each user's recent search terms. The connection is opened in the constructor and
 * reopened on demand by GetDBConnection. Each query method builds a query object from a named
 * statement in SearchQueries and disposes the query and its result set through using blocks. No
 * method throws to its caller; each logs the exception and returns a fallback value instead. The
 * connection and the cached user id are instance state shared by all calls, and
 * DisposeDBConnection or the finalizer releases the connection.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using iAnywhere.Data.SQLAnywhere;

namespace QBSearchUI
{
    class SearchDbInterface
    {
        /// <summary>
        /// Constructor to search db
        /// </summary>
        public SearchDbInterface()
        {
            // A failed connect is not fatal here: the instance is still created with no
            // connection, and GetDBConnection tries again on the next query.
            try
            {
                CreateAndInitializeDBConnection();
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Destructor that closes the external/ managed dependencies
        /// </summary>
        ~SearchDbInterface()
        {
            // Runs on the finalizer thread when the instance is collected; if DisposeDBConnection
            // was already called, the field is null and this does nothing.
            DisposeDBConnection();
        }

        /// <summary>
        /// Method prepares the db connection 
        /// </summary>
        private IGenericDBInterface GetDBConnection() 
        {
            // Reconnects only when the field is null, which is the state after a failed connect or
            // after DisposeDBConnection.
            if (m_dbConnection == null)
            {
                CreateAndInitializeDBConnection();
            }
            // Can still be null if the reconnect failed; the caller's CreateQueryObject call then
            // throws, and that caller's catch logs it and returns its fallback.
            return m_dbConnection;
        }

        /// <summary>
        /// Method Initializes the db connection 
        /// </summary>
        private void CreateAndInitializeDBConnection()
        {
            try
            {
                // The object is stored before Connect, so a failure anywhere below reaches the
                // catch, which resets the field to null.
                m_dbConnection = new SqlAnywhereDBInterface();
                string varConn = string.Empty;
                // The connection string comes from the proxy; a false return means there is
                // nothing to connect with.
                bool bGetConn = QBDataRetrieverProxy.GetConnectionString(out varConn);

                if (bGetConn == true)
                {
                    //form cnxn string with varconn 
                    AppendPrefetchOptions(ref varConn);
                    // Prefetch options are appended first, so the final string ends with
                    // ;PrefetchRows=900;PrefetchBuffer=6306;Pooling=false.
                    varConn = varConn + ";Pooling=false"; // Use of ';' for SqlAnywhere 10 connection string

                    m_dbConnection.Connect(varConn);
                }
                else
                {
                    // Thrown only to reach the catch below, which logs it and clears the
                    // connection.
                    throw new Exception("Cannot get database connection");
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // No connection: the next query tries again.
                m_dbConnection = null;
            }
        }
        /// <summary>
        /// Returns each matching row as a Hashtable keyed by column name (entity_id, entity_type,
        /// transaction_date, search_data); an empty list means no matches or a failure.
        /// </summary>
        public List<Hashtable> SearchUsingKeywords(string whereClause)
        {
            List<Hashtable> result = new List<Hashtable>();

            try
            {
                using (IGenericQuery query = GetDBConnection().CreateQueryObject())
                {
                    // whereClause is pasted between the base SELECT and the ORDER BY clause, so it
                    // must hold the whole filtering part of the statement and nothing that would
                    // have to follow ORDER BY.
                    query.SetQuery(SearchQueries.GetQueryByName("SearchKeyword") 
                        + whereClause + ORDER_BY_CLAUSE);
                    using(IGenericDBResultSet results = query.ExecuteReader())
                    {
                        Hashtable aRow = results.FetchHashtable();
                        // FetchHashtable returns null once the rows run out, which ends the loop.
                        while(aRow != null)
                        {
                            result.Add(aRow);
                            aRow = results.FetchHashtable();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Rows read before a failure stay in the returned list.
                Logger.Log(ex);
            }

            return result;
        }
        public string GetViewLastRefreshTime()
        {
            string result = string.Empty;
            try
            {
                using(IGenericQuery query = GetDBConnection().CreateQueryObject())
                {
                     
                    query.SetQuery(SearchQueries.GetQueryByName("GetViewLastRefreshTime"));
                    using (IGenericDBResultSet results = query.ExecuteReader())
                    {
                        // Only the first row is read; the value is returned as the text the result
                        // set gives for it.
                        Hashtable aRow = results.FetchHashtable();
                        //get the details by index
                        if (aRow.Count > 0 && aRow.ContainsKey("ViewLastRefreshed"))
                        {
                            result = aRow["ViewLastRefreshed"].ToString();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return result; 
        }
        /// <summary>
        /// Returns the stored event condition text and parses its two thresholds out of it; both
        /// out values stay -1 if the condition is missing or has fewer than three parts around '
        /// &gt;= '.
        /// </summary>
        public string GetRefreshEventParameters(out int idleTime, out int interval)
        {
            string result = string.Empty;
            idleTime = -1;
            interval = -1;
            try
            {
                using(IGenericQuery query = GetDBConnection().CreateQueryObject())
                {
                    query.SetQuery(SearchQueries.GetQueryByName("GetRefreshEventParameters"));
                    using (IGenericDBResultSet results = query.ExecuteReader())
                    {
                        Hashtable aRow = results.FetchHashtable();
                        //get the details by index
                        if (aRow.Count > 0 && aRow.ContainsKey("condition"))
                        {
                            result = aRow["condition"].ToString();
                        }
                    }
                }

                if (!string.IsNullOrEmpty(result))
                {
                    // With the condition written by UpdateRefreshEventParameters, such as
                    // event_condition('IdleTime') >= 600 AND event_condition('Interval') >= 3600,
                    // the split gives three parts: the IdleTime call, 600 AND
                    // event_condition('Interval'), and 3600.
                    string[] split = Regex.Split(result, " >= ");
                    if (split.Length >= 3)
                    {
                        // The idle value is the first word of the middle part, cut at a space or
                        // newline, so 600 in the example.
                        string[] splitIdleTime = split[1].Split(new char[] { ' ', '\n' });
                        if (splitIdleTime.Length >= 1 && !string.IsNullOrEmpty(splitIdleTime[0]))
                        {
                            string idleTimeStr = splitIdleTime[0].Trim();
                            // Int32.TryParse sets the out value to 0 when the text is not a
                            // number, replacing the -1 default.
                            Int32.TryParse(idleTimeStr, out idleTime);
                        }
                        if (!string.IsNullOrEmpty(split[2]))
                        {
                            string intervalStr = split[2].Trim();
                            // The last part is the interval, 3600 in the example; any text after
                            // the number makes TryParse fail and give 0.
                            Int32.TryParse(intervalStr, out interval);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return result;
        }
        public int EnableSearchRefreshEvent()
        {
            // -1 marks a failure; otherwise this is whatever ExecuteNonQuery reports for the ALTER
            // EVENT statement.
            int rowsAffected = -1;
            try
            {
                using(IGenericQuery query = GetDBConnection().CreateQueryObject())
                {
                    query.SetQuery(SearchQueries.GetQueryByName("EnableSearchRefreshEvent"));
                    rowsAffected = query.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return rowsAffected;
        }
        public int DisableSearchRefreshEvent()
        {
            // Same -1 failure convention as EnableSearchRefreshEvent.
            int rowsAffected = -1;
            try
            {

                using(IGenericQuery query = GetDBConnection().CreateQueryObject())
                {
                    query.SetQuery(SearchQueries.GetQueryByName("DisableSearchRefreshEvent"));
                    rowsAffected = query.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return rowsAffected;
        }
        public int UpdateRefreshEventParameters(int idleTime, int interval)
        {
            // Callers pass minutes and the event condition is written in seconds, so 10 and 60
            // become 600 and 3600.
            int rowsAffected = -1;
            //convert userfriendly mins in the db to seconds. The event param accepts seconds
            idleTime = idleTime * 60;
            interval = interval * 60;

            try
            {
                //call GetRefreshEventParameters if idleTime is zero as it is optional parameter -
                //This call is made to update the event parameters only when passed param is not zero
                if (idleTime == 0)
                {
                    int defaultIdleTime, defaultInterval;
                    // The number read back is already in the stored units, so it is written back
                    // without the multiplication by 60; only the interval changes in this case.
                    GetRefreshEventParameters(out defaultIdleTime, out defaultInterval);
                    idleTime = defaultIdleTime;
                }

                string query = SearchQueries.GetQueryByName("UpdateRefreshEventParameters");
                // The placeholders are replaced as text, so both integers are written straight
                // into the ALTER EVENT statement rather than bound as parameters.
                query = query.Replace("idle_time_param", idleTime.ToString());
                query = query.Replace("interval_param", interval.ToString());

                using(IGenericQuery dbQuery = GetDBConnection().CreateQueryObject())
                {
                    dbQuery.SetQuery(query);
                    rowsAffected = dbQuery.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return rowsAffected;
        }
        public List<string> GetSearchTermsForUser()
        {
            List<string> searchTermsList = new List<string>();

            try
            {
                // The user id is fetched once per instance and reused; if the proxy leaves it
                // empty, the next call asks again.
                if (currentUserId == string.Empty)
                {
                    QBDataRetrieverProxy.GetCurrentUser(out currentUserId);
                }

                using(IGenericQuery query = GetDBConnection().CreateQueryObject())
                {
                    string statement = SearchQueries.GetQueryByName("GetSearchTermsForUser");
                    query.SetQuery(statement);
                    // Bound to the statement's single ? marker.
                    query.SetParameter("user_id", currentUserId);
                    using (IGenericDBResultSet results = query.ExecuteReader())
                    {
                        Hashtable aRow = results.FetchHashtable();
                        while (aRow != null)
                        {
                            searchTermsList.Add(aRow["search_term_string"].ToString());
                            aRow = results.FetchHashtable();
                        }
                    }
                }

            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return searchTermsList;
        }
        /// <summary>
        /// Hands the new term and the per-user limit to the UpdateSearchTermsForUser stored
        /// procedure, which decides what is kept; returns -1 on failure.
        /// </summary>
        public int UpdateSearchTermsForUser(string searchTerm, int maxNoOfTerms)
        {
            int result = -1;
            try
            {
                if (currentUserId == string.Empty)
                {
                    QBDataRetrieverProxy.GetCurrentUser(out currentUserId);
                }

                string statement = SearchQueries.GetQueryByName("UpdateSearchTermsForUser");

                using(IGenericQuery query = GetDBConnection().CreateQueryObject())
                {
                    query.SetQuery(statement);
                    // The three parameters are added in the same order as the three ? markers in
                    // the call statement.
                    query.SetParameter("in_user_id", currentUserId);
                    query.SetParameter("in_search_term", searchTerm);
                    query.SetParameter("max_search_terms_per_user", maxNoOfTerms);
                    result = query.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
            return result;
        }
        /// <summary>
        /// Returns an empty string on success and a user-readable message with the exception text
        /// on failure, so callers test for an empty result instead of catching.
        /// </summary>
        public string RefreshMaterializedView()
        {
            try
            {
                string statement = SearchQueries.GetQueryByName("RefreshView");
                using(IGenericQuery query = GetDBConnection().CreateQueryObject())
                {
                    query.SetQuery(statement);
                    query.ExecuteNonQuery();
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                // The message carries only ex.Message; the full exception goes to the log.
                return "Error Updating search information. Error: " + ex.Message;
            }
            return string.Empty;
        }
        /// <summary>
        /// Method prepares a string to be used as connection string to the db.
        /// This allows dynamic session specific string to be made
        /// </summary>
        /// <param name="connectionString">existing connection string</param>
        private void AppendPrefetchOptions(ref string connectionString)
        {
            // append the PrefetchRows and PrefetchBuffer options to the connection string
            connectionString = connectionString + ";PrefetchRows=900;PrefetchBuffer=6306";
        }
        /// <summary>
        /// Closes the db connection
        /// </summary>
        public void DisposeDBConnection()
        {
            // Disconnects before disposing, then clears the field, so a later query reconnects
            // through GetDBConnection and a second call here does nothing.
            try
            {
                if (m_dbConnection != null)
                {
                    m_dbConnection.Disconnect();
                    m_dbConnection.Dispose();
                    m_dbConnection = null;
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }

        /// <summary>
        /// Groups results by entity type and lists the newest transactions first within each type.
        /// </summary>
        private static readonly string ORDER_BY_CLAUSE = " order by entity_type asc, transaction_date desc";
        /// <summary>
        /// DbConnection used by methods of this class
        /// </summary>
        private IGenericDBInterface m_dbConnection;
        /// <summary>
        /// Empty means not yet fetched; the search-term methods fill it from QBDataRetrieverProxy
        /// on first use.
        /// </summary>
        private string currentUserId = string.Empty;
    }
}
