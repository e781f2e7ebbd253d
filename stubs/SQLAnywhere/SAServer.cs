// Stand-in for the SQL Anywhere ADO.NET provider (iAnywhere.Data.SQLAnywhere) and server over SQLite.
// This part plays the server: it creates the company database's search objects, translates the
// SQL Anywhere statements the search panel sends into SQLite, runs the two routines the panel
// calls, and gives LIKE its SQL Anywhere meaning.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Globalization;
using System.Text;
using System.Text.RegularExpressions;
using Microsoft.Data.Sqlite;

namespace iAnywhere.Data.SQLAnywhere
{
    /// <summary>SQLite text with @p0, @p1, ... and the values for them.</summary>
    internal sealed class SAStatement
    {
        public string Sql;
        public List<object> Args = new List<object>();
        public bool InTransaction;
    }

    internal static class SAServer
    {
        private const RegexOptions Options =
            RegexOptions.IgnoreCase | RegexOptions.CultureInvariant | RegexOptions.Singleline;

        // Stands for the characters inside quotes while the statement is searched.
        private const char Masked = '\u0001';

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

        private const string UpdateSearchTermsSql = @"
DELETE FROM abmc_last_searched_terms WHERE user_id IS @p0 AND search_term_string IS @p1;
INSERT INTO abmc_last_searched_terms(user_id, search_term_string) VALUES (@p0, @p1);
DELETE FROM abmc_last_searched_terms WHERE user_id IS @p0 AND rowid NOT IN
    (SELECT rowid FROM abmc_last_searched_terms WHERE user_id IS @p0 ORDER BY rowid DESC LIMIT @p2);";

        private static readonly string[] UpdateSearchTermsParameters =
            { "in_user_id", "in_search_term", "max_search_terms_per_user" };

        private static readonly Regex AlterEventSwitch = new Regex(
            @"^\s*ALTER\s+EVENT\s+(""?)(\w+)\1\s+(ENABLE|DISABLE)\s*;?\s*$", Options);

        private static readonly Regex AlterEventCondition = new Regex(
            @"^\s*ALTER\s+EVENT\s+(""?)(\w+)\1\s+TYPE\s+ServerIdle\s+WHERE\s+(.*?)\s*;?\s*$", Options);

        private static readonly Regex CallUpdateSearchTerms = new Regex(
            @"^\s*CALL\s+(?:""?\w+""?\s*\.\s*)?""?UpdateSearchTermsForUser""?\s*\((.*)\)\s*;?\s*$", Options);

        private static readonly Regex RefreshView = new Regex(
            @"^\s*(?:SELECT|CALL)\s+(?:""?\w+""?\s*\.\s*)?""?RefreshMaterializedViewSearchData""?\s*\(\s*\)\s*;?\s*$", Options);

        // FROM "owner"."proc"(args): a procedure call in the FROM clause.
        private static readonly Regex ProcedureInFrom = new Regex(
            @"\b(FROM|JOIN)(\s+)(""?)(\w+)\3\s*\.\s*(""?)(\w+)\5\s*\(([^()]*)\)", Options);

        private static readonly Regex NamedArgument = new Regex(
            @"^\s*(?:(""?)(\w+)\1\s*=\s*)?(.*?)\s*$", Options);

        // The owner before a table name: sys.sysevent -> sysevent.
        private static readonly Regex Owner = new Regex(
            @"(?<![\w.""])(""?)(?:sys|dbo)\1\s*\.\s*(?=[""\w])", Options);

        // convert(date, 'yyyyMMdd', 112); the literal itself is masked while searching.
        private static readonly Regex ConvertDate112 = new Regex(
            @"\bconvert\s*\(\s*date\s*,\s*'(\u0001{8})'\s*,\s*112\s*\)", Options);

        private static readonly Regex EightDigits = new Regex(@"^[0-9]{8}$");

        private static readonly ConcurrentDictionary<string, Regex> LikeCache =
            new ConcurrentDictionary<string, Regex>();

        /// <summary>Registers LIKE and creates the search objects when missing.</summary>
        public static void Initialize(SqliteConnection db)
        {
            // SQLite evaluates "X LIKE Y" as like(Y, X) and "X LIKE Y ESCAPE Z" as like(Y, X, Z).
            db.CreateFunction<object, object, long?>("like",
                (pattern, value) => Like(pattern, value, null), true);
            db.CreateFunction<object, object, object, long?>("like",
                (pattern, value, escape) => Like(pattern, value, escape), true);
            using (SqliteCommand command = db.CreateCommand())
            {
                command.CommandText = Schema;
                command.ExecuteNonQuery();
            }
        }

        /// <summary>Turns a statement as the panel writes it into SQLite text and values.</summary>
        public static SAStatement Translate(string sql, IList<object> values)
        {
            var statement = new SAStatement();
            Match m = AlterEventSwitch.Match(sql);
            if (m.Success)
            {
                statement.Sql = "UPDATE sysevent SET enabled = @p0 WHERE event_name = @p1 COLLATE NOCASE";
                bool enable = string.Equals(m.Groups[3].Value, "ENABLE", StringComparison.OrdinalIgnoreCase);
                statement.Args.Add(enable ? "Y" : "N");
                statement.Args.Add(m.Groups[2].Value);
                return statement;
            }
            m = AlterEventCondition.Match(sql);
            if (m.Success)
            {
                statement.Sql = "UPDATE sysevent SET condition = @p0 WHERE event_name = @p1 COLLATE NOCASE";
                statement.Args.Add(m.Groups[3].Value);
                statement.Args.Add(m.Groups[2].Value);
                return statement;
            }
            m = CallUpdateSearchTerms.Match(sql);
            if (m.Success)
            {
                statement.Sql = UpdateSearchTermsSql;
                statement.Args.AddRange(BindProcedureArguments(m.Groups[1].Value, values));
                statement.InTransaction = true;
                return statement;
            }
            if (RefreshView.IsMatch(sql))
            {
                // mv_search_data is a plain table here: refreshing only records the time.
                statement.Sql = "UPDATE sa_materialized_view_info SET ViewLastRefreshed = @p0 WHERE view_name = @p1; "
                    + "SELECT changes() AS \"RefreshMaterializedViewSearchData()\"";
                statement.Args.Add(DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss", CultureInfo.InvariantCulture));
                statement.Args.Add("mv_search_data");
                return statement;
            }

            sql = Replace(sql, ProcedureInFrom, TranslateProcedureInFrom);
            sql = Replace(sql, Owner, (text, match) => string.Empty);
            sql = Replace(sql, ConvertDate112, TranslateConvertDate);
            statement.Sql = NumberPlaceholders(sql);
            statement.Args.AddRange(values);
            return statement;
        }

        /// <summary>
        /// "owner"."X"("a" = v1, "b" = v2) -> (select * from "X" where "a" = v1 and "b" = v2),
        /// left as it is unless every argument is named.
        /// </summary>
        private static string TranslateProcedureInFrom(string sql, Match m)
        {
            string owner = m.Groups[4].Value;
            if (string.Equals(owner, "main", StringComparison.OrdinalIgnoreCase)
                || string.Equals(owner, "temp", StringComparison.OrdinalIgnoreCase))
            {
                return Original(sql, m);
            }
            var conditions = new List<string>();
            foreach (string argument in SplitArguments(Original(sql, m.Groups[7])))
            {
                Match named = NamedArgument.Match(argument);
                if (!named.Groups[2].Success || named.Groups[3].Length == 0)
                {
                    return Original(sql, m);
                }
                conditions.Add("\"" + named.Groups[2].Value + "\" = " + named.Groups[3].Value);
            }
            return m.Groups[1].Value + m.Groups[2].Value + "(select * from \"" + m.Groups[6].Value + "\""
                + (conditions.Count > 0 ? " where " + string.Join(" and ", conditions) : string.Empty) + ")";
        }

        private static string TranslateConvertDate(string sql, Match m)
        {
            string digits = Original(sql, m.Groups[1]);
            if (!EightDigits.IsMatch(digits))
            {
                return Original(sql, m);
            }
            return "'" + digits.Substring(0, 4) + "-" + digits.Substring(4, 2) + "-" + digits.Substring(6, 2) + "'";
        }

        /// <summary>
        /// The values of UpdateSearchTermsForUser's parameters in declared order: named arguments go
        /// to their parameter, unnamed ones by position; '?' takes the next value the command holds.
        /// </summary>
        private static object[] BindProcedureArguments(string argumentText, IList<object> values)
        {
            var bound = new object[UpdateSearchTermsParameters.Length];
            var isSet = new bool[bound.Length];
            int next = 0;
            int position = 0;
            foreach (string argument in SplitArguments(argumentText))
            {
                Match named = NamedArgument.Match(argument);
                int index = position++;
                if (named.Groups[2].Success)
                {
                    index = Array.FindIndex(UpdateSearchTermsParameters,
                        p => string.Equals(p, named.Groups[2].Value, StringComparison.OrdinalIgnoreCase));
                }
                if (index < 0 || index >= bound.Length)
                {
                    throw new InvalidOperationException("UpdateSearchTermsForUser has no parameter for: " + argument.Trim());
                }
                string value = named.Groups[3].Value;
                if (value == "?")
                {
                    if (next >= values.Count)
                    {
                        throw new InvalidOperationException("Not enough parameters for the call to UpdateSearchTermsForUser.");
                    }
                    bound[index] = values[next++];
                }
                else
                {
                    bound[index] = Literal(value);
                }
                isSet[index] = true;
            }
            for (int i = 0; i < bound.Length; i++)
            {
                if (!isSet[i])
                {
                    throw new InvalidOperationException("UpdateSearchTermsForUser needs a value for " + UpdateSearchTermsParameters[i]);
                }
            }
            return bound;
        }

        private static object Literal(string text)
        {
            if (text.Length >= 2 && text[0] == '\'' && text[text.Length - 1] == '\'')
            {
                return text.Substring(1, text.Length - 2).Replace("''", "'");
            }
            if (string.Equals(text, "NULL", StringComparison.OrdinalIgnoreCase))
            {
                return DBNull.Value;
            }
            long integer;
            if (long.TryParse(text, NumberStyles.AllowLeadingSign, CultureInfo.InvariantCulture, out integer))
            {
                return integer;
            }
            decimal number;
            if (decimal.TryParse(text, NumberStyles.Number, CultureInfo.InvariantCulture, out number))
            {
                return number;
            }
            throw new InvalidOperationException("Unsupported argument value: " + text);
        }

        /// <summary>Splits on the commas that are outside quotes and brackets.</summary>
        private static List<string> SplitArguments(string text)
        {
            var parts = new List<string>();
            if (text.Trim().Length == 0)
            {
                return parts;
            }
            string masked = Mask(text, true);
            int depth = 0;
            int start = 0;
            for (int i = 0; i < masked.Length; i++)
            {
                char c = masked[i];
                if (c == '(')
                {
                    depth++;
                }
                else if (c == ')')
                {
                    depth--;
                }
                else if (c == ',' && depth == 0)
                {
                    parts.Add(text.Substring(start, i - start));
                    start = i + 1;
                }
            }
            parts.Add(text.Substring(start));
            return parts;
        }

        /// <summary>Each '?' outside quotes becomes @p0, @p1, ... in order.</summary>
        private static string NumberPlaceholders(string sql)
        {
            string masked = Mask(sql, true);
            var result = new StringBuilder(sql.Length + 16);
            int next = 0;
            for (int i = 0; i < sql.Length; i++)
            {
                if (masked[i] == '?')
                {
                    result.Append("@p").Append(next++.ToString(CultureInfo.InvariantCulture));
                }
                else
                {
                    result.Append(sql[i]);
                }
            }
            return result.ToString();
        }

        /// <summary>Applies a rewrite to the matches found outside string literals.</summary>
        private static string Replace(string sql, Regex regex, Func<string, Match, string> rewrite)
        {
            string masked = Mask(sql, false);
            var result = new StringBuilder(sql.Length);
            int position = 0;
            foreach (Match m in regex.Matches(masked))
            {
                result.Append(sql, position, m.Index - position);
                result.Append(rewrite(sql, m));
                position = m.Index + m.Length;
            }
            result.Append(sql, position, sql.Length - position);
            return result.ToString();
        }

        private static string Original(string sql, Group group)
        {
            return sql.Substring(group.Index, group.Length);
        }

        /// <summary>
        /// Same length as the text, with the characters inside '...' (and, if asked, "...")
        /// replaced by a character no pattern matches; the quotes themselves stay.
        /// </summary>
        private static string Mask(string sql, bool identifiersToo)
        {
            char[] chars = sql.ToCharArray();
            char quote = '\0';
            for (int i = 0; i < chars.Length; i++)
            {
                char c = chars[i];
                if (quote == '\0')
                {
                    if (c == '\'' || (identifiersToo && c == '"'))
                    {
                        quote = c;
                    }
                }
                else if (c == quote)
                {
                    if (i + 1 < chars.Length && chars[i + 1] == quote)
                    {
                        chars[i] = Masked;
                        chars[++i] = Masked;
                    }
                    else
                    {
                        quote = '\0';
                    }
                }
                else
                {
                    chars[i] = Masked;
                }
            }
            return new string(chars);
        }

        /// <summary>
        /// SQL Anywhere LIKE: % any run, _ one character, [abc] [a-z] a set or range, [^abc] a negated
        /// set, anything else literal; case-insensitive and matching the whole value. NULL -> NULL.
        /// </summary>
        private static long? Like(object pattern, object value, object escape)
        {
            if (IsNull(pattern) || IsNull(value) || (escape != null && IsNull(escape)))
            {
                return null;
            }
            string escapeText = escape == null ? null : AsText(escape);
            if (escapeText != null && escapeText.Length != 1)
            {
                throw new ArgumentException("The ESCAPE expression must be a single character.");
            }
            string patternText = AsText(pattern);
            string key = (escapeText ?? string.Empty) + "\u0000" + patternText;
            Regex regex;
            if (!LikeCache.TryGetValue(key, out regex))
            {
                if (LikeCache.Count > 1000)
                {
                    LikeCache.Clear();
                }
                regex = new Regex(LikeToRegex(patternText, escapeText),
                    RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);
                LikeCache[key] = regex;
            }
            return regex.IsMatch(AsText(value)) ? 1 : 0;
        }

        internal static string LikeToRegex(string pattern, string escape)
        {
            var result = new StringBuilder(@"\A");
            for (int i = 0; i < pattern.Length; i++)
            {
                char c = pattern[i];
                if (escape != null && c == escape[0] && i + 1 < pattern.Length)
                {
                    AppendLiteral(result, pattern[++i]);
                }
                else if (c == '%')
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
                    AppendLiteral(result, c);
                }
            }
            return result.Append(@"\z").ToString();
        }

        /// <summary>
        /// Reads the set that starts at pattern[i] == '['. A leading ^ negates it, a ^ elsewhere is
        /// literal, a ] right after [ or [^ is literal, and x-y is a range. Without a closing ] the
        /// [ is a literal character.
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
                char low = pattern[k];
                if (k + 2 < end && pattern[k + 1] == '-')
                {
                    char high = pattern[k + 2];
                    if (low <= high)
                    {
                        set.Append(Unicode(low)).Append('-').Append(Unicode(high));
                    }
                    k += 2;
                }
                else
                {
                    set.Append(Unicode(low));
                }
            }
            if (set.Length == 0)
            {
                result.Append(negated ? "." : "(?!)");
            }
            else
            {
                result.Append(negated ? "[^" : "[").Append(set).Append(']');
            }
            i = end;
            return true;
        }

        private static void AppendLiteral(StringBuilder result, char c)
        {
            if (char.IsLetterOrDigit(c))
            {
                result.Append(c);
            }
            else
            {
                result.Append(Unicode(c));
            }
        }

        private static string Unicode(char c)
        {
            return "\\u" + ((int)c).ToString("X4", CultureInfo.InvariantCulture);
        }

        private static bool IsNull(object value)
        {
            return value == null || value is DBNull;
        }

        private static string AsText(object value)
        {
            byte[] bytes = value as byte[];
            if (bytes != null)
            {
                return Encoding.UTF8.GetString(bytes);
            }
            if (value is double)
            {
                return ((double)value).ToString("R", CultureInfo.InvariantCulture);
            }
            return Convert.ToString(value, CultureInfo.InvariantCulture);
        }
    }
}
