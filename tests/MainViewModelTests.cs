/*
 * Drives MainViewModel through the same setup steps its window uses, against a company freshly
 * written by TestDatabase, and checks which record ids each search, filter or tree choice returns.
 * xUnit builds a new instance per test, so the constructor reseeds the database and opens a panel,
 * and Dispose closes it afterwards. The commands list records each SearchCommandExecuted code
 * raised after setup, so tests can assert exact order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using QBSearchUI;
using Xunit;
using AmountFilter = QBSearchUI.AdvancePanelData.AmountFilterOptions;
using DateFilter = QBSearchUI.AdvancePanelData.DateFilterOptions;

namespace QBSearchUI.Tests
{
    /// <summary>
    /// The panel's view model, driven as MainSearchWindow drives it, over the stand-in database.
    /// </summary>
    public class MainViewModelTests : IDisposable
    {
        private readonly List<int> commands = new List<int>();
        private MainViewModel panel;

        public MainViewModelTests()
        {
            TestDatabase.Company();
            panel = OpenPanel();
        }

        public void Dispose()
        {
            panel.Dispose();
        }

        /// <summary>
        /// What the window's constructor does with its view model.
        /// </summary>
        private MainViewModel OpenPanel()
        {
            MainViewModel viewModel = new MainViewModel();
            viewModel.SearchCommandExecuted += (sender, e) => commands.Add(e.Command);
            viewModel.SetAdvancePanelData();
            viewModel.GetRecentSearchStrings();
            viewModel.SetCurrentDateFilter(DateFilter.ALLTIME);
            viewModel.SetAmountFilter(AmountFilter.NOAMTFILTER);
            viewModel.SelectAllCheckBoxes();
            viewModel.SetDefaultTree();
            // Drops whatever the setup calls raised, so each test sees only the commands its own
            // actions cause.
            commands.Clear();
            return viewModel;
        }

        private void Search(string text)
        {
            panel.SearchText = text;
            panel.SearchCommand.Execute(null);
        }

        private int[] Found()
        {
            return panel.SearchItems.Select(hit => hit.Id).OrderBy(id => id).ToArray();
        }

        [Fact]
        public void KeywordSearchRebuildsTheTreeAndGroupsTheFirstPage()
        {
            Search("acme");

            Assert.Equal(new[] { 1001, (int)EntityTypes.CUSTOMER, (int)EntityTypes.INVOICE, 2001 }, commands);
            // "acme" appears in customer 1 and invoices 10 and 11; vendor 2 and bill 20 carry only
            // zenith text, and the attached document neither.
            Assert.Equal(new[] { 1, 10, 11 }, Found());
            // All three hits fit in the first 20, giving a customer group followed by an invoice
            // group holding both invoices.
            panel.CreateFilteredSearchItemsGroup(panel.SearchItems.Take(20).ToList());
            Assert.Equal(new[] { EntityTypes.CUSTOMER, EntityTypes.INVOICE }, panel.SearchItemGroups.Select(group => group.Type));
            Assert.Equal(2, panel.SearchItemGroups[1].SearchItemsList.Count);
        }

        [Fact]
        public void SearchedTermIsOfferedBackByTheNextPanel()
        {
            Search("acme");
            // The first panel is closed before the next opens; the class Dispose later closes the
            // replacement held in the same field.
            panel.Dispose();

            panel = OpenPanel();
            Assert.Contains("acme", panel.GetRecentSearchStrings());
        }

        [Fact]
        public void TreeNodeNarrowsTheHits()
        {
            Search("acme");
            commands.Clear();

            panel.ResultFilterItems(new List<EntityTypes> { EntityTypes.INVOICE });

            Assert.Equal(new[] { 10, 11 }, Found());
            Assert.Equal(new[] { 2001 }, commands);
        }

        [Fact]
        public void AmountFilterSearchesOnTheTypedAmount()
        {
            panel.SetAmountFilter(AmountFilter.GREATERAMTFILTER);
            // Of the amounts 250, 1250 and 80, only invoice 11's 1250 exceeds 1000, so "$1,000.00"
            // must parse past its symbol and separator.
            panel.AmountText = "$1,000.00";
            Search("");

            Assert.Equal(new[] { 11 }, Found());
        }

        [Fact]
        public void DateRangeIncludesTheToDay()
        {
            panel.SetCurrentDateFilter(DateFilter.CUSTOMFROMTO);
            panel.SetFromDate(new DateTime(2026, 3, 6));
            // Invoice 11 (6 March) and bill 20 (7 March) are in range, while invoice 10 (5 March)
            // and the January and February records are not.
            panel.SetToDate(new DateTime(2026, 3, 7, 9, 30, 0));
            Search("");

            Assert.Equal(new[] { 11, 20 }, Found());
        }

        [Fact]
        public void DisposeClosesTheDatabase()
        {
            panel.Dispose();

            // Reads DataAccess's private searchDbInterface and its private m_dbConnection by name,
            // so renaming either field breaks this test.
            object searchDbInterface = typeof(DataAccess).GetField("searchDbInterface", BindingFlags.NonPublic | BindingFlags.Static).GetValue(null);
            Assert.Null(searchDbInterface.GetType().GetField("m_dbConnection", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(searchDbInterface));
        }

        [Fact]
        public void NothingToSearchOnRaisesNothing()
        {
            // Whitespace-only text with no filter set leaves nothing to search, so no command is
            // raised and ResultsInfo stays null.
            Search("   ");

            Assert.Empty(commands);
            Assert.Null(panel.ResultsInfo);
        }

        [Fact]
        public void AmountFilterWithoutANumberDoesNotSearch()
        {
            panel.SetAmountFilter(AmountFilter.EQUALAMTFILTER);
            panel.AmountText = "";
            Search("acme");

            Assert.Empty(commands);
        }
    }
}
