/*
 * Checks which actions a search hit offers and what command each one hands the host when run, with
 * placeholders filled from the hit. Each test sets up the database in the constructor and finds
 * one hit by kind and id. It then compares the commands read back from TestDatabase.HostCommands.
 */
using System.Collections.Generic;
using System.Linq;
using QBSearchUI;
using Xunit;

namespace QBSearchUI.Tests
{
    /// <summary>
    /// A hit's actions, run against the host stand-in, which records each command it is handed.
    /// </summary>
    public class ActionsTests
    {
        /// <summary>
        /// xUnit builds a new instance for every test, so each test starts from what
        /// TestDatabase.Company sets up.
        /// </summary>
        public ActionsTests()
        {
            TestDatabase.Company();
        }

        private static SearchItem Hit(EntityTypes kind, int id)
        {
            // This is an empty keyword search with no dates and no amount, limited to one kind.
            // Single fails the test unless exactly one hit of that kind has the id.
            return DataAccess.GetDataSearchResults("", new List<EntityTypes> { kind }, "", "",
                AdvancePanelData.AmountFilterOptions.NOAMTFILTER, "").Single(hit => hit.Id == id);
        }

        private static string[] ActionTexts(SearchItem hit)
        {
            return hit.Actions.Select(action => action.ActionText).ToArray();
        }

        [Fact]
        public void OpenHandsTheHostTheCommandWithTheRecordNumber()
        {
            SearchItem invoice = Hit(EntityTypes.INVOICE, 10);

            invoice.Actions.Single(action => action.ActionText == "Open").Execute();

            Assert.Equal(new[] { "qbw:invoice?MasterRecordNumber=10" }, TestDatabase.HostCommands());
        }

        [Fact]
        public void PaymentActionsOnlyOnUnpaidInvoicesAndBills()
        {
            SearchItem unpaidInvoice = Hit(EntityTypes.INVOICE, 10);
            SearchItem unpaidBill = Hit(EntityTypes.BILL, 20);

            Assert.Equal(new[] { "Open", "Receive Payment", "Email" }, ActionTexts(unpaidInvoice));
            Assert.Equal(new[] { "Open", "Email" }, ActionTexts(Hit(EntityTypes.INVOICE, 11)));
            Assert.Equal(new[] { "Open", "Pay Bill" }, ActionTexts(unpaidBill));

            unpaidInvoice.Actions[1].Execute();
            unpaidBill.Actions[1].Execute();
            // The numbers sent are 1 and 2, not the hits' ids 10 and 20, so they come from other
            // fields of the hits.
            Assert.Equal(new[] { "qbw:recvpmts?RecordNumber=1", "qbw:paybills?VendorToGoTo=2" }, TestDatabase.HostCommands());
        }

        [Fact]
        public void PlaceholderNamingNoPropertySendsNothing()
        {
            // The invoice hit has no VendorId value to put in place of ^VendorId^, so Execute
            // hands the host no command at all.
            Action action = new Action() { Command = "qbw:bill?RecordNumber=^VendorId^", SearchItem = Hit(EntityTypes.INVOICE, 10) };

            action.Execute();

            Assert.Empty(TestDatabase.HostCommands());
        }
    }
}
