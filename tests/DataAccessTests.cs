/*
 * Exercises DataAccess and SearchDbInterface along the paths the host and panel use. These cover
 * index time, refresh event settings, attached document search, reconnecting, keyword syntax,
 * kind, date and amount filters, and collapsing of repeated rows. Each test starts from
 * TestDatabase.Company, or replaces the rows with TestDatabase.Reset, then compares the ids
 * returned with the expected ones.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using QBSearchUI;
using Xunit;
using AmountFilter = QBSearchUI.AdvancePanelData.AmountFilterOptions;

namespace QBSearchUI.Tests
{
    /// <summary>
    /// DataAccess as the host and the panel call it, over the stand-in database.
    /// </summary>
    public class DataAccessTests
    {
        public DataAccessTests()
        {
            TestDatabase.Company();
        }

        private static int[] Search(string keyword, List<EntityTypes> kinds = null, string from = "", string to = "",
                                    AmountFilter amountFilter = AmountFilter.NOAMTFILTER, string amount = "")
        {
            // A null kinds list means MainViewModel.SEARCH_KINDS. Ids are sorted so the expected
            // arrays don't depend on row order, and duplicate ids are kept, which the collapsing
            // test needs.
            return DataAccess.GetDataSearchResults(keyword, kinds ?? MainViewModel.SEARCH_KINDS, from, to, amountFilter, amount)
                .Select(hit => hit.Id).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void ReIndexRecordsTheLastIndexTime()
        {
            Assert.Equal(string.Empty, DataAccess.GetLastIndexTime());

            // Before any reindex the last index time is empty, and the reindex call itself returns
            // an empty string. Afterwards the stored time must parse and lie within a minute of
            // now.
            Assert.Equal(string.Empty, DataAccess.DoManualReIndex());

            DateTime indexed = DateTime.Parse(DataAccess.GetLastIndexTime());
            Assert.InRange(indexed, DateTime.Now.AddMinutes(-1), DateTime.Now.AddMinutes(1));
        }

        [Fact]
        public void RefreshIntervalIsReadBackInSecondsKeepingTheIdleTime()
        {
            // The interval is given in minutes and read back in seconds: 15 becomes 15 × 60 = 900,
            // while the idle time stays 600.
            DataAccess.UpdateRefreshInterval(15);

            int idleTime, interval;
            new SearchDbInterface().GetRefreshEventParameters(out idleTime, out interval);
            Assert.Equal(600, idleTime);
            Assert.Equal(900, interval);
        }

        [Fact]
        public void RefreshEventIsDisabledAndEnabled()
        {
            // The status comes back as 0L or 1L because SQLite returns integers as long.
            string status = SearchQueries.GetQueryByName("GetRefreshEventStatus");

            DataAccess.DisableSearchRefreshEvent();
            Assert.Equal(0L, TestDatabase.Query(status).Single());

            DataAccess.EnableSearchRefreshEvent();
            Assert.Equal(1L, TestDatabase.Query(status).Single());
        }

        [Fact]
        public void AttachedDocumentSearchReadsTheDocumentId()
        {
            List<SearchItem> hits = DataAccess.GetQADDataSearchResults("contract");

            AttachedDoc document = Assert.IsType<AttachedDoc>(Assert.Single(hits));
            // The document id 77 is a separate field from the hit id, which is 30 in the search
            // below.
            Assert.Equal("77", document.ADMAttachDocID);

            // The main search over every kind keeps the attached document among its hits.
            Assert.Equal(new[] { 30 }, Search("contract", Enum.GetValues(typeof(EntityTypes)).Cast<EntityTypes>().ToList()));
        }

        [Fact]
        public void ConnectionThatFailedWhenCreatedIsMadeOnTheNextQuery()
        {
            // The stand-in opens the database file relative to the current folder; there a folder
            // of that name stands in its way.
            string current = Directory.GetCurrentDirectory();
            string blocked = Directory.CreateTempSubdirectory().FullName;
            // The database file name comes from the QBSEARCH_DB variable. A folder of that name in
            // a fresh temporary folder makes opening the file fail while SearchDbInterface is
            // built, and the constructor must not throw.
            Directory.CreateDirectory(Path.Combine(blocked, Environment.GetEnvironmentVariable("QBSEARCH_DB")));
            Directory.SetCurrentDirectory(blocked);
            SearchDbInterface searchDb;
            try
            {
                searchDb = new SearchDbInterface();
            }
            finally
            {
                // The folder is restored and the blocker removed before any query, so the later
                // call can open the file and read idle time 600.
                Directory.SetCurrentDirectory(current);
                Directory.Delete(blocked, true);
            }

            int idleTime, interval;
            searchDb.GetRefreshEventParameters(out idleTime, out interval);
            Assert.Equal(600, idleTime);
        }

        [Fact]
        public void SearchReconnectsAfterTheConnectionIsClosed()
        {
            // After the connection is closed, the next search opens one again instead of failing.
            DataAccess.CloseDBConnection();

            Assert.Equal(new[] { 2, 20 }, Search("zenith"));
        }

        [Theory]
        [InlineData("acme trading", new[] { 1, 10, 11 })]   // words are and-ed
        [InlineData("acme & 1001", new[] { 10 })]
        [InlineData("leeds or zenith", new[] { 2, 10, 20 })]
        [InlineData("\"high street\"", new[] { 10 })]       // a phrase, followed by a space or '^'
        [InlineData("\"high stree\"", new int[0])]
        [InlineData("*supplies*", new[] { 2, 20 })]
        [InlineData("25/12/2026", new[] { 11 })]            // a date matches its yyyyMMdd form
        [InlineData("03/01/2026", new[] { 20 })]            // month first where either part could be the month
        public void KeywordTerms(string keyword, int[] expected)
        {
            Assert.Equal(expected, Search(keyword));
        }

        [Fact]
        public void KindsFilterNarrowsTheSearch()
        {
            // "acme" matches 1, 10 and 11 over all kinds, but the CUSTOMER filter keeps only 1.
            Assert.Equal(new[] { 1 }, Search("acme", new List<EntityTypes> { EntityTypes.CUSTOMER }));
        }

        [Fact]
        public void DateBoundsIncludeFromAndExcludeTo()
        {
            Assert.Equal(new[] { 11 }, Search("", from: "20260306", to: "20260307"));
            // Bounds are yyyyMMdd strings. A dashed date and an impossible 31 February both throw
            // FormatException rather than being ignored.
            Assert.Throws<FormatException>(() => Search("", from: "2026-03-06"));
            Assert.Throws<FormatException>(() => Search("", to: "20260231"));
        }

        [Theory]
        [InlineData(AmountFilter.EQUALAMTFILTER, "250", new[] { 10 })]
        [InlineData(AmountFilter.GREATERAMTFILTER, "1,000", new[] { 11 })]
        [InlineData(AmountFilter.LESSAMTFILTER, "100", new[] { 1, 2, 20 })]
        [InlineData(AmountFilter.EQUALAMTFILTER, "", new[] { 1, 2, 10, 11, 20 })]   // no amount, no condition
        public void AmountConditions(AmountFilter amountFilter, string amount, int[] expected)
        {
            // "1,000" is accepted with its group separator.
            Assert.Equal(expected, Search("", amountFilter: amountFilter, amount: amount));
        }

        [Fact]
        public void BadAmountThrows()
        {
            // An amount that is not a number throws rather than dropping the amount condition.
            Assert.Throws<FormatException>(() => Search("", amountFilter: AmountFilter.EQUALAMTFILTER, amount: "12a"));
        }

        [Fact]
        public void QueryWithoutWordsFindsNothing()
        {
            // "and" alone is an operator, which leaves no words, so nothing is returned rather
            // than every row.
            Assert.Empty(Search("and"));
        }

        [Fact]
        public void RepeatedTransactionRowsCollapseAfterTheTransactionRow()
        {
            // Rows are id, kind, date, search data and amount. Of the three invoice 5 rows, two
            // come back, while both identical customer 7 rows are kept. So only the repeated
            // invoice rows collapse, not every duplicate.
            TestDatabase.Reset((5, EntityTypes.INVOICE, "2026-04-03", " Invoice^ 2001^ dup^ 10.00^ 0", 10m),   // status row
                               (5, EntityTypes.INVOICE, "2026-04-02", " Invoice^ 2001^ dup^ 10.00", 10m),
                               (5, EntityTypes.INVOICE, "2026-04-01", " Invoice^ 2001^ dup^ 10.00", 10m),
                               (7, EntityTypes.CUSTOMER, "2026-04-01", "0^ dup", 0m),
                               (7, EntityTypes.CUSTOMER, "2026-04-01", "0^ dup", 0m));

            Assert.Equal(new[] { 5, 5, 7, 7 }, Search("dup"));
        }

        [Fact]
        public void ItemSiteRowsAreLeftOut()
        {
            // Both rows contain "widget", but only the SITE row comes back; the ITEM_SITE row is
            // dropped by its kind.
            TestDatabase.Reset((40, EntityTypes.ITEM_SITE, "2026-04-01", " widget^ 0", 0m),
                               (41, EntityTypes.SITE, "2026-04-01", " widget store^ 0", 0m));

            Assert.Equal(new[] { 41 }, Search("widget"));
        }
    }
}
