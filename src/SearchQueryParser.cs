/*
 * Turns the text a user types into query text: GetQuery builds a SQL Anywhere predicate of LIKE
 * tests on lower(search_data), and FeatureSearchQueryParse.GetFeatureSearchQuery builds a plain
 * word string plus a list of words joined by ' and ' and ' or '. Both lower-case and clean the
 * input, then SplitQueryOnOR rewrites it through ProcessDatesAndQuotesAndKeywords and TrimORandAND
 * and splits it into OR groups whose words are implicitly ANDed. Quoted phrases stay one word by
 * having their spaces replaced with SPACE_REPLACER and a QUOTE_INDICATOR prefix, and both markers
 * are removed again at the end. Only GetQuery asks for date processing, which rewrites
 * recognizable dates to yyyyMMdd.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;

namespace QBSearchUI
{
    /// <summary>
    /// Search Query result containing if the operaion is success and final query to search
    /// </summary>
    public class SearchQueryParserResult
    {
        /// <summary>
        /// If the search query is successfully created
        /// </summary>
        public bool IsValid
        {
            get;
            set;
        }

        /// <summary>
        /// Final SqlAnywhere search query
        /// </summary>
        public string Query
        {
            get;
            set;
        }
    }

    /// <summary>
    /// Search Query result containing if the operaion is success and final query to search
    /// </summary>
    public class FeatureSearchQueryParserResult : SearchQueryParserResult
    {
        /// <summary>
        /// List of words that needs to be found exact, i.e do not include partial matches, from the the query
        /// </summary>
        public List<string> ExactMatchQuery
        {
            get;
            set;
        }
    }

    /// <summary>
    /// This class parses the search query entered by user to check for keywords.
    /// At present it supports the following keywords: AND, OR. 
    /// </summary>
    public class SearchQueryParser
    {
        public SearchQueryParser()
        {
        }

        /// <summary>
        /// Splits the query on OR, which will be treated as a set and then the words inside the set will
        /// be appended with AND
        /// </summary>
        /// <param name="query">search query supported by qbsearch</param>
        /// <param name="doDateProcessing">specifies if the dates in the query should be processes</param>
        /// <returns>A list containing the parst of the query which are OR'd</returns>
        protected static List<string[]> SplitQueryOnOR(string query, bool doDateProcessing)
        {
            query = query.Trim();
            query = ProcessDatesAndQuotesAndKeywords(query, doDateProcessing);
            query = TrimORandAND(query);

            // After the rewrite every OR is ' or ' and every AND has become a plain space, so 'a b
            // or c' yields the groups [a, b] and [c]; an empty query yields an empty list.
            string[] OrComponents = query.Split(new string[] { SPACE_OR_SPACE }, StringSplitOptions.RemoveEmptyEntries);
            List<string[]> result = new List<string[]>();
            foreach (string component in OrComponents)
            {
                string[] andComponents = component.Split(new string[] { SPACE }, StringSplitOptions.RemoveEmptyEntries);
                result.Add(andComponents);
            }
            return result;
        }

        /// <summary>
        /// This method creates SqlAnywhere query for the query supported by qbsearch
        /// </summary>
        /// <param name="query">search query supported by qbsearch</param>
        /// <returns>Search query contains valid SqlAnywhere search query</returns>
        public static SearchQueryParserResult GetQuery(string query)
        {
            string sql = "";
            
            try
            {
                query = query.ToLower();
                // Cleanup doubles single quotes for the SQL literal; the LIKE escaping that
                // follows runs before any markers are inserted, so the underscores in
                // QUOTE_INDICATOR and SPACE_REPLACER stay unescaped, and '[' is escaped first so
                // the brackets added for % and _ are not escaped again.
                query = Cleanup(query);
                // % _ and [ are LIKE's own characters; a set of one makes each a literal.
                query = query.Replace("[", "[[]").Replace("%", "[%]").Replace("_", "[_]");
                
                // For smith "big order" | acme the groups are [smith,
                // QUOTE_INDICATOR+big+SPACE_REPLACER+order] and [acme], and the loop below
                // produces lower(search_data) LIKE '%smith%' and lower(search_data) LIKE '% big
                // order[ ^]%' or lower(search_data) LIKE '%acme%', wrapped in brackets.
                List<string[]> andedQueries = SplitQueryOnOR(query, true);
                foreach (string[] andedWords in andedQueries)
                {
                    foreach (string word in andedWords)
                    {
                        // Quoted phrase: it must follow a space and be followed by one character
                        // from the set [ ^], so it does not match as the start of a longer word;
                        // wildcards are not trimmed here.
                        if (word.Contains(QUOTE_INDICATOR))
                        {
                            sql += string.Format(" {0} LIKE '% {1}[ ^]%' {2}", COLUMN_NAME, 
                                word.Replace(QUOTE_INDICATOR, ""), SPACE_AND_SPACE);
                        }
                        else
                        {
                            // Unquoted word: leading and trailing * are stripped and the word may
                            // match anywhere, so *acme* becomes '%acme%'.
                            sql += string.Format(" {0} LIKE '%{1}%' {2}", COLUMN_NAME, 
                                TrimWildCharacters(word), SPACE_AND_SPACE);
                        }
                    }

                    // Each LIKE ends with ' and ', so the last one is trimmed before the group is
                    // closed with ' or '; SQL evaluates AND before OR, so the groups need no
                    // brackets of their own.
                    sql = sql.Trim();
                    sql = TrimAToken(sql, AND);
                    sql += SPACE_OR_SPACE;

                }
                sql = sql.Trim();
                sql = TrimAToken(sql, OR);

                // Quoted phrases get their real spaces back only now, after all splitting on
                // spaces is done.
                sql = sql.Replace(SPACE_REPLACER, " ");

                // An empty query leaves sql empty, so the valid result is ().
                sql = string.Format("({0})", sql);//wrap it in brackets

            }
            catch
            {
                // Any exception, for instance from a null query, yields IsValid false and no
                // Query.
                return (new SearchQueryParserResult
                {
                    IsValid = false
                });
            }

            return (new SearchQueryParserResult
                {
                    IsValid = true,
                    Query = sql
                });
        }

        /// <summary>
        /// Appends the current year to a string that resembles a date
        /// </summary>
        /// <param name="str">string to append the year to</param>
        /// <param name="suffix">specifies if year should appended as prefix or suffix</param>
        /// <returns>the string with the current year added</returns>
        private static string AddCurrentYear(string str, bool suffix)
        {
            // Uses the first delimiter found in str so the added year matches its separator: 3/4
            // becomes 3/4/ plus the current year, or the year plus /3/4 when suffix is false;
            // without a delimiter the year is joined on directly.
            string[] delimiters = { "-", "/", " " };

            foreach (string delimiter in delimiters)
            {
                if (str.Contains(delimiter))
                {
                    if (suffix)
                    {
                        return string.Format("{0}{1}{2}", str, delimiter,DateTime.Now.Year);
                    }
                    else
                    {
                        return string.Format("{0}{1}{2}", DateTime.Now.Year, delimiter, str);
                    }
                }
            }

            if (suffix)
            {
                return string.Format("{0}{1}", str, DateTime.Now.Year);
            }
            else
            {
                return string.Format("{0}{1}", DateTime.Now.Year, str);
            }
        }

        /// <summary>
        /// Tries 4 month widths, 2 day widths, 2 year widths and 3 delimiters, each in
        /// month-day-year, day-month-year and year-month-day order, 144 exact formats under the
        /// current culture, and returns the first match as yyyyMMdd. For 3/4/2021 every yy format
        /// fails and M/d/yyyy then matches, giving 20210304 on a culture whose date separator is /;
        /// month-first wins over day-first for the same widths.
        /// </summary>
        private static bool TryParseDate(string str, out string result)
        {
            string[] months = { "M", "MM", "MMM", "MMMM" };
            string[] days = { "d", "dd" };
            string[] years = { "yy", "yyyy" };
            string[] delimiters = { "-", "/", " " };
            DateTime date;
            foreach (string m in months)
            {
                foreach (string d in days)
                {
                    foreach (string y in years)
                    {
                        foreach (string delimiter in delimiters)
                        {
                            string format = String.Format("{0}{1}{2}{3}{4}", d, delimiter, m, delimiter, y);
                            string format2 = String.Format("{0}{1}{2}{3}{4}", y, delimiter, m, delimiter, d);
                            string format3 = String.Format("{0}{1}{2}{3}{4}", m, delimiter, d, delimiter, y);
                            string[] formats = { format3, format, format2 };
                            foreach (string f in formats)
                            {
                                if (DateTime.TryParseExact(str,
                                        f,
                                        CultureInfo.CurrentCulture,
                                        DateTimeStyles.AssumeLocal,
                                        out date))
                                {
                                    result = date.ToString(DATE_FORMAT);
                                    return true;
                                }
                            }
                        }
                    }
                }
            }

            // On failure the input is handed back unchanged together with false.
            result = str;
            return false;
        }

        /// <summary>
        /// Returns the yyyyMMdd form when str is a full date, or a partial date completed with the
        /// current year, first as a suffix and then as a prefix; on an English culture march 4
        /// becomes march 4 plus the year and parses. Anything else comes back unchanged.
        /// </summary>
        private static string TryParseDate(string str)
        {
            string result = str;
            bool isDate = TryParseDate(str, out result); 
            if (isDate)
                return result;

            // Only strings with a delimiter get a year added, so a lone number such as 12 is never
            // treated as a date.
            if (str.Contains("-") || str.Contains("/") || str.Contains(" ")) 
            {
                result = AddCurrentYear(str, true);
                isDate = TryParseDate(result, out result);
                if (isDate)
                    return result;

                result = AddCurrentYear(str, false);
                isDate = TryParseDate(result, out result);
                if (isDate)
                    return result;
            }

            return str;
        }

        /// <summary>
        /// Replaces new lines and tabs with spaces, trims the query and escapes '
        /// </summary>
        /// <param name="query">query that needs clean up</param>
        /// <returns></returns>
        protected static string Cleanup(string query)
        {
            // Doubling ' keeps user text inside the single-quoted LIKE literals;
            // GetFeatureSearchQuery also receives this doubled form.
            query = query.Trim();
            query = query.Replace("\n", " ");
            query = query.Replace("\r", " ");
            query = query.Replace("\t", " ");
            query = query.Replace("'", "''");
            return query.Trim();
        }

        /// <summary>
        /// Makes three passes over the space-separated tokens: each token alone, then three
        /// consecutive tokens (march 4 2021 becomes 20210304), then adjacent pairs (march 4,
        /// completed with the current year). Each pass turns a found date into one token, so later
        /// passes treat it as an ordinary word.
        /// </summary>
        private static string FindDate(string query)
        {
            string[] tokens = query.Split(new string[] { SPACE }, StringSplitOptions.RemoveEmptyEntries);

            string finalString = "";
            foreach (string str in tokens)
            {
                try
                {
                    finalString += TryParseDate(str);
                }
                catch
                {
                    // A token whose parsing throws is kept as typed.
                    finalString += str;
                }
                finalString += SPACE;
            }
            //now go through groups of three
            tokens = finalString.Split(new string[] { SPACE }, StringSplitOptions.RemoveEmptyEntries);
            finalString = "";
            for (int i = 0; i < tokens.Length; )
            {
                if (i + 2 < tokens.Length)
                {
                    string str = tokens[i] + " " + tokens[i + 1] + " " + tokens[i + 2];
                    string result;
                    // On a match the three tokens collapse into one and the scan skips past them;
                    // otherwise one token is emitted and the window slides by one.
                    if (TryParseDate(str, out result))
                    {
                        finalString += result;
                        i += 3;
                    }
                    else
                    {
                        finalString += tokens[i];
                        i++;
                    }
                }
                else
                {
                    finalString += tokens[i];
                    i++;
                }
                finalString += SPACE;
            }
            tokens = finalString.Split(new string[] { SPACE }, StringSplitOptions.RemoveEmptyEntries);
            finalString = "";
            for (int j = 0; j < tokens.Length; )
            {
                if (j + 1 < tokens.Length)
                {
                    // Pairs are taken in fixed steps of two; a pair that is not a date comes back
                    // as the same two words joined by a space.
                    string str = tokens[j] + " " + tokens[j + 1];
                    finalString += TryParseDate(str);
                    j += 2;
                }
                else
                {
                    finalString += tokens[j];
                    j++;
                }
                finalString += SPACE;
            }
            return finalString.Trim();
        }

        /// <summary>
        /// Removes words in the query that are unncessary and can lead to issues if not handled properly, 
        /// from the start and the end of the query
        /// </summary>
        /// <param name="query">search query to be cleaned up</param>
        /// <param name="token">words that needs to be removed from the query</param>
        /// <returns>A sanitized query</returns>
        protected static string TrimAToken(string query, string token)
        {
            // Strips whole-word occurrences of token from both ends only: with or, 'or or acme or'
            // becomes 'acme'; a word that merely starts with the token, such as order, is left
            // because a following space is required.
            query = query.Trim();
            token = token.ToLower();
            string tokenAndSpace = token + " ";
            string spaceAndToken = " " + token;
            while (query.StartsWith(tokenAndSpace))
            {
                query = query.Substring(token.Length);
                query = query.Trim();
            }
            while (query.EndsWith(spaceAndToken))
            {
                query = query.Substring(0, query.Length - token.Length);
                query = query.Trim();
            }
            return query.Trim();
        }

        /// <summary>
        /// True if any keyword stands as a separate word at either end.
        /// </summary>
        private static bool StartsOrEndsWith(string query, List<string> tokens)
        {
            query = query.Trim();
            foreach(string token in tokens)
            {
                if(query.StartsWith(token + " ") || query.EndsWith(" " + token))
                {
                    return true;
                }
            }

            return false;
        }

        private static string TrimORandAND(string query)
        {
            query = query.Trim();
            List<string> keywords = new List<string>();
            keywords.Add(OR);
            keywords.Add(AND);
            foreach(string keyword in EXTRA_OR_KEYWORDS)
            {
                keywords.Add(keyword);
            }
            foreach (string keyword in EXTRA_AND_KEYWORDS)
            {
                keywords.Add(keyword);
            }

            // Repeats until no keyword is left at either edge, since removing one can expose
            // another: '& | acme' needs & removed and then |.
            while(StartsOrEndsWith(query, keywords))
            {
                foreach(string token in keywords)
                {
                    query = TrimAToken(query, token);
                    query = query.Trim();
                }
            }

            return query.Trim();
        }

        /// <summary>
        /// Only * at the ends is removed; an inner * such as ac*me is left in place.
        /// </summary>
        private static string TrimWildCharacters(string query)
        {
            query = query.Trim();
            while (query.StartsWith("*"))
            {
                query = query.Remove(0, 1).Trim();
            }
            while (query.EndsWith("*"))
            {
                query = query.Remove((query.Length - 1), 1).Trim();
            }
            return query;
        }

        private static string ProcessDatesAndQuotesAndKeywords(string query, bool doDateProcessing)
        {
            query = query.Trim();
            // Splitting on " puts quoted text at odd indexes; with an odd number of quotes the
            // text after the last one counts as quoted to the end, so a "b c gives the quoted part
            // b c.
            string[] quote_query = query.Split(new char[] { '"' });
            for (int i = 1; i < quote_query.Length; i += 2)
            {
                // Replacing the phrase's spaces keeps it one word through every later split on
                // spaces, and the prefix tells the callers to treat it as a phrase.
                quote_query[i] = quote_query[i].Replace(" ", SPACE_REPLACER);
                quote_query[i] = QUOTE_INDICATOR + quote_query[i];
            }
            if (doDateProcessing)
            {
                // Date detection runs only on the unquoted parts at even indexes, so quoted text
                // is never rewritten.
                for (int i = 0; i < quote_query.Length; i += 2)
                {
                    quote_query[i] = FindDate(quote_query[i]);
                }
            }
            query = "";
            for (int i = 0; i < quote_query.Length; i++)
            {
                query += quote_query[i] + SPACE;
            }
            query = query.Trim();

            foreach (string extra in EXTRA_OR_KEYWORDS)
            {
                // | and & count as keywords only with a space on each side, so a|b stays one word.
                query = query.Replace(SPACE + extra + SPACE, SPACE_OR_SPACE);
            }
            foreach (string extra in EXTRA_AND_KEYWORDS)
            {
                query = query.Replace(SPACE + extra + SPACE, SPACE_AND_SPACE);
            }

            // From here on AND is the default between words and only ' or ' separates groups, so
            // 'a and b or c' becomes 'a b or c'.
            query = query.Replace(SPACE_AND_SPACE, SPACE); //commenting this will break and/or mixture
            while (query.Contains("  "))
            {
                query = query.Replace("  ", SPACE);
            }
            // Collapses repeated ORs such as those left by 'a | or b', so the second or is not
            // left behind as a search word.
            while (query.Contains(" or or "))
            {
                query = query.Replace(" or or ", SPACE_OR_SPACE);
            }

            return query.Trim();
        }

        /// <summary>
        /// Matching is against the lower-cased column because the input is lower-cased too.
        /// </summary>
        private const string COLUMN_NAME = "lower(search_data)";
        protected const string SPACE = " ";
        protected const string AND = "and";
        protected const string OR = "or";
        private const string AND_SPACE = "and ";
        private const string OR_SPACE = "or ";
        private const string SPACE_OR = " or"; //not being used
        private const string SPACE_AND = " and"; //not being used
        protected const string SPACE_AND_SPACE = " and ";
        protected const string SPACE_OR_SPACE = " or ";

        /// <summary>
        /// Both markers contain upper-case letters and every input is lower-cased before they are
        /// inserted, so user text cannot contain them; the millisecond suffix is fixed once when
        /// the type is initialized.
        /// </summary>
        protected static string SPACE_REPLACER = "__HELLO!QB__" + DateTime.Now.Millisecond;
        protected static string QUOTE_INDICATOR = "__HI!QB__" + DateTime.Now.Millisecond;
        /// <summary>
        /// Single-character aliases that ProcessDatesAndQuotesAndKeywords rewrites to ' or ' and '
        /// and ' and that TrimORandAND strips from the ends.
        /// </summary>
        protected static List<string> EXTRA_OR_KEYWORDS = new List<string>() { "|" };
        protected static List<string> EXTRA_AND_KEYWORDS = new List<string>() { "&" };

        /// <summary>
        /// The form every recognized date is rewritten to, such as 20210304.
        /// </summary>
        public const string DATE_FORMAT = "yyyyMMdd";
    }

    public class FeatureSearchQueryParse : SearchQueryParser
    {
        /// <summary>
        /// Same splitting as GetQuery but without LIKE escaping or date rewriting; Query holds the
        /// words joined by spaces, and ExactMatchQuery holds the same words with ' and ' between
        /// words of a group and ' or ' between groups.
        /// </summary>
        public static FeatureSearchQueryParserResult GetFeatureSearchQuery(string query)
        {
            string sql = "";
            List<string> exactMatchSQL = new List<string>();
            
            try
            {
                query = query.ToLower();
                query = Cleanup(query);

                // For print & invoice | report the groups are [print, invoice] and [report],
                // giving Query 'print invoice report' and ExactMatchQuery [print, ' and ',
                // invoice, ' or ', report].
                List<string[]> andedQueries = SplitQueryOnOR(query, false);
                foreach (string[] andedWords in andedQueries)
                {
                    foreach (string word in andedWords)
                    {
                        string appendWord = word;
                        if (word.Contains(QUOTE_INDICATOR))
                        {
                            appendWord = appendWord.Replace(QUOTE_INDICATOR, "");
                        }
                        else if (word.StartsWith("*") || word.EndsWith("*"))
                        {
                            // A * at either end removes every * in the word, inner ones included;
                            // quoted phrases keep theirs.
                            appendWord = appendWord.Replace("*", "");
                        }
                        appendWord = appendWord.Trim();
                        // Each word is followed by ' and '; the group's last one is removed below
                        // before ' or ' is added.
                        exactMatchSQL.Add(appendWord.Replace(SPACE_REPLACER, " "));
                        exactMatchSQL.Add(SPACE_AND_SPACE);
                        appendWord = appendWord.Replace(SPACE_REPLACER, " ");

                        sql += string.Format(" {0}", appendWord);
                    }

                    sql = sql.Trim();
                    if (exactMatchSQL.Last().Trim().Equals(AND))
                    {
                        exactMatchSQL.RemoveAt(exactMatchSQL.Count - 1);
                    }
                    exactMatchSQL.Add(SPACE_OR_SPACE);
                }
                sql = sql.Trim();
                sql = sql.Replace(SPACE_REPLACER, " ");

                // With no groups the list is empty and Last() throws, so the catch returns IsValid
                // false; unlike GetQuery, an empty query is invalid here.
                if (exactMatchSQL.Last().Trim().Equals(OR))
                {
                    exactMatchSQL.RemoveAt(exactMatchSQL.Count - 1);
                }
            }
            catch
            {
                return (new FeatureSearchQueryParserResult
                {
                    IsValid = false
                });
            }

            return (new FeatureSearchQueryParserResult
            {
                IsValid = true,
                Query = sql,
                ExactMatchQuery = exactMatchSQL
            });
        }
    }
}
