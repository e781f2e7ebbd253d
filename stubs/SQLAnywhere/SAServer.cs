// Stand-in for the SQL Anywhere ADO.NET provider (iAnywhere.Data.SQLAnywhere) and server over SQLite.
// This part plays the server: it creates the company database's search objects, translates the
// SQL Anywhere statements the search panel sends into SQLite, runs the two routines the panel
// calls, and gives LIKE its SQL Anywhere meaning.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace iAnywhere.Data.SQLAnywhere
{
    internal static class SAServer
    {
        private const string Schema = @"
CREATE TABLE IF NOT EXISTS mv_search_data(entity_id INTEGER, entity_type INTEGER, transaction_date TEXT, search_data TEXT, amount_amt NUMERIC);
CREATE TABLE IF NOT EXISTS sysevent(event_name TEXT PRIMARY KEY, enabled TEXT, condition TEXT);
INSERT OR IGNORE INTO sysevent(event_name, enabled, condition) VALUES ('RefreshMvSearchDataOnIdleEvent', 'Y',
    'event_condition(''IdleTime'') >= 600 AND event_condition(''Interval'') >= 3600');
CREATE TABLE IF NOT EXISTS sa_materialized_view_info(view_name TEXT, owner_name TEXT, ViewLastRefreshed TEXT);
INSERT INTO sa_materialized_view_info(view_name, owner_name, ViewLastRefreshed)
    SELECT 'mv_search_data', 'QBAdminGroup', NULL WHERE NOT EXISTS
    (SELECT 1 FROM sa_materialized_view_info WHERE view_name = 'mv_search_data' AND owner_name = 'QBAdminGroup');
CREATE TABLE IF NOT EXISTS abmc_last_searched_terms(user_id TEXT, search_term_string TEXT);";

        private const string CallUpdateSearchTerms =
            "call UpdateSearchTermsForUser(\"in_user_id\" = ?, \"in_search_term\" = ?, \"max_search_terms_per_user\" = ?)";

        private const string UpdateSearchTermsSql = @"
DELETE FROM abmc_last_searched_terms WHERE user_id IS @p0 AND search_term_string IS @p1;
INSERT INTO abmc_last_searched_terms(user_id, search_term_string) VALUES (@p0, @p1);
DELETE FROM abmc_last_searched_terms WHERE user_id IS @p0 AND rowid NOT IN
    (SELECT rowid FROM abmc_last_searched_terms WHERE user_id IS @p0 ORDER BY rowid DESC LIMIT @p2);";

        private const string RefreshView = "select RefreshMaterializedViewSearchData()";

        private static readonly Regex AlterEventSwitch = new Regex(@"^ALTER EVENT (\w+) (enable|disable)$");

        private static readonly Regex AlterEventCondition = new Regex(@"^ALTER EVENT (\w+) TYPE ServerIdle WHERE (.*)$");

        // The rewrites inside other statements, in one pass. A '...' literal is matched first and
        // kept as it is, so that the words searched (e.g. "?" or "sys.sysevent") are not rewritten.
        private static readonly Regex Rewrite = new Regex(
            @"(?<literal>'(?:''|[^'])*')"
            + @"|sys\.sysevent"
            + @"|convert\(date, '(?<year>[0-9]{4})(?<month>[0-9]{2})(?<day>[0-9]{2})',112\)"
            + @"|""dbo""\.""sa_materialized_view_info""\((?<view>""view_name"" = '\w+'),(?<owner>""owner_name"" = '\w+')\)"
            + @"|\?");

        /// <summary>Registers LIKE and creates the search objects when missing.</summary>
        public static void Initialize(SqliteConnection db)
        {
            // SQLite evaluates "X LIKE Y" as like(Y, X).
            db.CreateFunction<string, string, bool>("like", Like);
            using (SqliteCommand command = db.CreateCommand())
            {
                command.CommandText = Schema;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>
        /// Turns a statement as the panel writes it into SQLite text. The values come in as those of
        /// the '?' in order and go out as those of @p0, @p1, ... in the text returned.
        /// </summary>
        public static string Translate(string sql, List<object> values)
        {
            Match m = AlterEventSwitch.Match(sql);
            if (m.Success)
            {
                values.Add(m.Groups[2].Value == "enable" ? "Y" : "N");
                values.Add(m.Groups[1].Value);
                return "UPDATE sysevent SET enabled = @p0 WHERE event_name = @p1";
            }
            m = AlterEventCondition.Match(sql);
            if (m.Success)
            {
                values.Add(m.Groups[2].Value);
                values.Add(m.Groups[1].Value);
                return "UPDATE sysevent SET condition = @p0 WHERE event_name = @p1";
            }
            if (sql == CallUpdateSearchTerms)
            {
                // The arguments are named in the order of the procedure's parameters.
                return UpdateSearchTermsSql;
            }
            if (sql == RefreshView)
            {
                // mv_search_data is a plain table here: refreshing only records the time.
                values.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                return "UPDATE sa_materialized_view_info SET ViewLastRefreshed = @p0 WHERE view_name = 'mv_search_data'";
            }

            int next = 0;
            return Rewrite.Replace(sql, r =>
            {
                if (r.Value == "?")
                {
                    return "@p" + next++;
                }
                if (r.Value == "sys.sysevent")
                {
                    return "sysevent";
                }
                if (r.Groups["year"].Success)
                {
                    return "'" + r.Groups["year"] + "-" + r.Groups["month"] + "-" + r.Groups["day"] + "'";
                }
                if (r.Groups["view"].Success)
                {
                    // The view's row is selected from the table of that name.
                    return "(select * from sa_materialized_view_info where " + r.Groups["view"] + " and " + r.Groups["owner"] + ")";
                }
                return r.Value;
            });
        }

        /// <summary>
        /// SQL Anywhere LIKE: % any run, _ one character, [abc] [a-z] a set or range, [^abc] a negated
        /// set, anything else literal; case-insensitive and matching the whole value. NULL matches nothing.
        /// </summary>
        private static bool Like(string pattern, string value)
        {
            return pattern != null && value != null && Regex.IsMatch(value, LikeToRegex(pattern),
                RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
        }

        private static string LikeToRegex(string pattern)
        {
            var result = new StringBuilder(@"\A");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (c == '%')
                {
                    result.Append(".*");
                }
                else if (c == '_')
                {
                    result.Append('.');
                }
                else if (c == '[' && TryAppendSet(result, pattern, ref i))
                {
                }
                else
                {
                    result.Append(Unicode(c));
                }
            }
            return result.Append(@"\z").ToString();
        }

        /// <summary>
        /// Reads the set that starts at pattern[i] == '['. A leading ^ negates it, a ^ elsewhere is
        /// literal, a ] right after [ or [^ is literal, and x-y is a range (none if y is before x).
        /// Without a closing ] the [ is a literal character.
        /// </summary>
        private static bool TryAppendSet(StringBuilder result, string pattern, ref int i)
        {
            int start = i + 1;
            bool negated = start < pattern.Length && pattern[start] == '^';
            if (negated)
            {
                start++;
            }
            int end = start < pattern.Length ? pattern.IndexOf(']', start + 1) : -1;
            if (end < 0)
            {
                return false;
            }
            var set = new StringBuilder();
            for (int k = start; k < end; k++)
            {
                if (k + 2 < end && pattern[k + 1] == '-')
                {
                    if (pattern[k] <= pattern[k + 2])
                    {
                        set.Append(Unicode(pattern[k])).Append('-').Append(Unicode(pattern[k + 2]));
                    }
                    k += 2;
                }
                else
                {
                    set.Append(Unicode(pattern[k]));
                }
            }
            if (set.Length == 0)
            {
                // Only reversed ranges: the set matches nothing, negated any character.
                result.Append(negated ? "." : "(?!)");
            }
            else
            {
                result.Append(negated ? "[^" : "[").Append(set).Append(']');
            }
            i = end;
            return true;
        }

        private static string Unicode(char c)
        {
            return "\\u" + ((int)c).ToString("X4", CultureInfo.InvariantCulture);
        }
    }
}
