using System;
using System.Collections.Generic;
using System.Collections;

namespace QBSearchUI
{
    /// <summary>
    /// Contains the GenericQueries for searchui
    /// This class will have static functions and some helper members, which can then be 
    /// used by any class belonging to QBSearchUI
    /// </summary>
    internal sealed class SearchQueries
    {
        /// <summary>
        /// Filled once in the static constructor and only read after that, so concurrent lookups do
        /// not need a lock.
        /// </summary>
        private static readonly Dictionary<string, string> queries;

        /// <summary>
        /// Static constructor which contains the set of queries pertaining to search
        /// </summary>
        static SearchQueries()
        {
            queries = new Dictionary<string, string>();
            // The trailing space lets SearchUsingKeywords append a where clause directly.
            queries.Add("SearchKeyword", "SELECT entity_id, entity_type, transaction_date, search_data from mv_search_data ");
            queries.Add("GetRefreshEventStatus", "SELECT case when enabled = 'Y' then 1 else 0 END FROM sys.sysevent WHERE event_name = 'RefreshMvSearchDataOnIdleEvent'");
            queries.Add("EnableSearchRefreshEvent", "ALTER EVENT RefreshMvSearchDataOnIdleEvent enable");
            queries.Add("DisableSearchRefreshEvent", "ALTER EVENT RefreshMvSearchDataOnIdleEvent disable");
            // idle_time_param and interval_param are literal text that
            // UpdateRefreshEventParameters replaces; renaming them here needs the same change
            // there.
            queries.Add("UpdateRefreshEventParameters", "ALTER EVENT RefreshMvSearchDataOnIdleEvent TYPE ServerIdle WHERE event_condition('IdleTime') >= idle_time_param AND event_condition('Interval') >= interval_param");
            // GetRefreshEventParameters parses this condition text by splitting on " >= ", which
            // relies on the form set by the statement above.
            queries.Add("GetRefreshEventParameters", "SELECT condition FROM sys.sysevent WHERE event_name = 'RefreshMvSearchDataOnIdleEvent'");
            queries.Add("GetViewLastRefreshTime", "select ViewLastRefreshed from \"dbo\".\"sa_materialized_view_info\"(\"view_name\" = 'mv_search_data',\"owner_name\" = 'QBAdminGroup')");
            // The '?' markers are bound in the order the SetParameter calls are made.
            queries.Add("GetSearchTermsForUser", "select search_term_string from abmc_last_searched_terms where user_id = ?");
            queries.Add("UpdateSearchTermsForUser", "call UpdateSearchTermsForUser(\"in_user_id\" = ?, \"in_search_term\" = ?, \"max_search_terms_per_user\" = ?)");
            queries.Add("RefreshView", "select RefreshMaterializedViewSearchData()");
        }

        /// <summary>
        /// Returns the query to execute, for the query name passed in.
        /// </summary>
        /// <param name="queryName">Query Name to get</param>
        /// <returns>String of the query to execute</returns>
        public static string GetQueryByName(string queryName)
        {
            // An unknown name returns null rather than throwing.
            string result = null;
            if (queries.ContainsKey(queryName))
            {
                result = queries[queryName];
            }
            return result;
        }

        /// <summary>
        /// Returns the names of all queries
        /// </summary>
        /// <returns>Colletion of all query names that are defined</returns>
        public static ICollection GetQueryNames()
        {
            // Returns the dictionary's own key collection, not a copy.
            return queries.Keys;
        }

    }
}
