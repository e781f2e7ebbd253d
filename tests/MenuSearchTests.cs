/*
 * Runs keyword searches through MainViewModel and keeps only the MenuItem hits, checking each
 * match's name, type and offered actions against its availability. The panel starts on an all-time
 * date filter, because, as the last test shows, a custom range yields no menu hits.
 */
using System.Collections.Generic;
using System.Linq;
using QBSearchUI;
using Xunit;

namespace QBSearchUI.Tests
{
    /// <summary>
    /// The host's menu commands found by a keyword search, as Menu Items.
    /// </summary>
    public class MenuSearchTests
    {
        private readonly List<int> commands = new List<int>();
        private readonly MainViewModel panel = new MainViewModel();

        public MenuSearchTests()
        {
            TestDatabase.Company();
            panel.SearchCommandExecuted += (sender, e) => commands.Add(e.Command);
            panel.SetAdvancePanelData();
            panel.SetCurrentDateFilter(AdvancePanelData.DateFilterOptions.ALLTIME);
        }

        private List<MenuItem> Search(string text)
        {
            panel.SearchText = text;
            panel.SearchCommand.Execute(null);
            // OfType drops the company-record hits, so "acme" can match records and still return
            // an empty list here.
            return panel.SearchItems.OfType<MenuItem>().ToList();
        }

        [Theory]
        [InlineData("create and invoice", "Create Invoices", new[] { "Locate Menu", "Launch", "Add to Favourites" })]
        [InlineData("customer centre", "Customer Centre", new[] { "Locate Menu" })]   // cannot be launched
        [InlineData("payroll", "Payroll Centre", new string[0])]                       // not available
        public void MatchingMenuCommandIsAHitWithTheActionsItsAvailabilityAllows(string text, string name, string[] actions)
        {
            // Each case expects exactly one menu hit, whose action texts must match in order; the
            // unavailable command offers none.
            MenuItem menuItem = Assert.Single(Search(text));

            Assert.Equal(name, menuItem.name);
            Assert.Equal(EntityTypes.MENU_ITEM, menuItem.Type);
            Assert.Equal(actions, menuItem.Actions.Select(action => action.ActionText));
            Assert.Contains((int)EntityTypes.MENU_ITEM, commands);
        }

        [Fact]
        public void QuotedPhraseKeepsItsSpacesInTheQuery()
        {
            // The quotes are stripped while the inner space stays in the query.
            Assert.Equal("customer centre", FeatureSearchQueryParse.GetFeatureSearchQuery("\"customer centre\"").Query);
        }

        [Fact]
        public void NoMenuItemWhenNoCommandMatchesOrADateRangeIsOn()
        {
            Assert.Empty(Search("acme"));

            // Even a range covering all of 2026 leaves "invoice" with no menu hit.
            panel.SetCurrentDateFilter(AdvancePanelData.DateFilterOptions.CUSTOMFROMTO);
            panel.SetFromDate(new System.DateTime(2026, 1, 1));
            panel.SetToDate(new System.DateTime(2026, 12, 31));
            Assert.Empty(Search("invoice"));
        }
    }
}
