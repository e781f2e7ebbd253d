/*
 * Builds the list of context actions offered for each kind of search result, and runs a chosen
 * action. Each action carries a command string with ^Name^ placeholders. When an action runs, the
 * placeholders are filled from the matching properties of the result object through reflection,
 * and the finished string is handed to QBDataRetrieverProxy.ExecuteQBCommand. GetActions creates
 * new Action objects on every call and leaves their SearchItem unset, so a caller must assign
 * SearchItem before calling Execute, or nothing runs. The two WPF value converters turn filter
 * items into title-cased labels with counts, and turn amount strings into unsigned two-decimal
 * text. Both log conversion failures and return an empty string instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Media.Animation;
using System.Windows.Documents;
using System.Reflection;
using System.IO;


namespace QBSearchUI
{
    /// <summary>
    /// Stateless factory: it holds no fields, and its one method maps an entity type to the actions
    /// shown for it.
    /// </summary>
    public class ActionsUtil
    {
        /// <summary>
        /// Returns a fresh list on every call, so callers may change it freely. searchItem is read
        /// only for INVOICE, BILL and MENU_ITEM. Placeholder names such as Id, FinalCustomerId and
        /// VendorId must match public property names on the runtime type of the item the action
        /// later runs against, because Execute looks them up by name.
        /// </summary>
        public static List<Action> GetActions(EntityTypes type, SearchItem searchItem)
        {
            switch (type)
            {
                case EntityTypes.CUSTOMER:
                    // Customer, vendor and employee share the same Edit command with
                    // ListType=Names. Their Open commands differ only in the View value (1, 2 and
                    // 3).
                    List<Action> resultCustomer = new List<Action>() {
     new Action(){ActionText="Open",Command="qbw:display_list?View=1&ListType=2&RecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"},
     new Action(){ActionText="Edit",Command="qbw:edit_list_element?ListType=Names&RecordNumber=^Id^",Icon="/QBSearchUI;component/res/Edit.gif"}

   };
                    // Added after the initializer, so Create Invoice is always the third entry,
                    // after Open and Edit.
                    resultCustomer.Add(new Action() { ActionText = "Create Invoice", Command = "qbw:invoice?RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/invoices.gif" });
                    return resultCustomer;
                case EntityTypes.VENDOR:
                    List<Action> resultVendor = new List<Action>() {
     new Action(){ActionText="Open",Command="qbw:display_list?View=2&ListType=2&RecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"},
     new Action(){ActionText="Edit",Command="qbw:edit_list_element?ListType=Names&RecordNumber=^Id^",Icon="/QBSearchUI;component/res/Edit.gif"}
   };
                    resultVendor.Add(new Action() { ActionText = "Enter Bills", Command = "qbw:bill?RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/enter-bills.gif" });
                    return resultVendor;
                case EntityTypes.EMPLOYEE:
                    List<Action> resultEmployee = new List<Action>() {
     new Action(){ActionText="Open",Command="qbw:display_list?View=3&ListType=2&RecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"},
     new Action(){ActionText="Edit",Command="qbw:edit_list_element?ListType=Names&RecordNumber=^Id^",Icon="/QBSearchUI;component/res/Edit.gif"}
   };
                    // Employees get only Open and Edit, with no third action.
                    return resultEmployee;

                case EntityTypes.SITE:
                    List<Action> resultSite = new List<Action>() {
     new Action(){ActionText="Edit",Command="qbw:edit_list_element?ListType=Site&RecordNumber=^Id^" ,Icon="/QBSearchUI;component/res/Edit.gif"},
     new Action(){ActionText="Sites List",Command="qbw:inventory_site_list",Icon="/QBSearchUI;component/res/Items-List.gif"}
   };
                    return resultSite;
                case EntityTypes.OTHER_NAMES:
                    List<Action> otherNamesResults = new List<Action>() {
   new Action(){ActionText="Edit",Command="qbw:edit_list_element?ListType=Names&RecordNumber=^Id^" ,Icon="/QBSearchUI;component/res/Edit.gif"},
   new Action(){ActionText="Other Names List",Command="qbw:other_names",Icon="/QBSearchUI;component/res/Items-List.gif"}
 };
                    return otherNamesResults;
                case EntityTypes.PRICE_LEVEL:
                    List<Action> priceLevelResults = new List<Action>() {
   new Action(){ActionText="Edit",Command="qbw:edit_list_element?ListType=PriceLevel&RecordNumber=^Id^" ,Icon="/QBSearchUI;component/res/Edit.gif"},
   new Action(){ActionText="Price Level List",Command="qbw:pricelevel_list",Icon="/QBSearchUI;component/res/Items-List.gif"}
 };
                    return priceLevelResults;

                case EntityTypes.PAYROLL_ITEM:
                    List<Action> payrollItemResults = new List<Action>() {
   new Action(){ActionText="Edit",Command="qbw:edit_list_element?ListType=PayrollItems&RecordNumber=^Id^" ,Icon="/QBSearchUI;component/res/Edit.gif"}
};
                    return payrollItemResults;
                case EntityTypes.INVOICE:
                    List<Action> invoiceResults = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:invoice?MasterRecordNumber=^Id^" ,Icon="/QBSearchUI;component/res/File.gif"}
 };
                    // The as-cast yields null when searchItem is null or not an Invoice, and then
                    // the payment action is skipped. IsPaid is a string, so only the exact text
                    // "0" adds Receive Payment. The resulting order is Open, then Receive Payment
                    // if present, then Email.
                    Invoice invoice = searchItem as Invoice;
                    if (invoice != null && invoice.IsPaid == "0")
                    {
                        // Fills its placeholder from FinalCustomerId rather than Id, so the
                        // runtime item must expose that property when this action runs.
                        invoiceResults.Add(new Action() { ActionText = "Receive Payment", Command = "qbw:recvpmts?RecordNumber=^FinalCustomerId^", Icon = "/QBSearchUI;component/res/accept-payment.gif" });
                    }
                    // Email is added whatever the paid state is, so it is always the last invoice
                    // action.
                    invoiceResults.Add(new Action() { ActionText = "Email", Command = "qbs:email_transaction?Type=Invoice&RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/mail.gif" });
                    return invoiceResults;
                case EntityTypes.PAYMENT:
                    List<Action> paymentResults = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:recvpmts?MasterRecordNumber=^Id^" ,Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return paymentResults;

                case EntityTypes.ESTIMATE:
                    List<Action> estimateResults = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:estimate?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
           };
                    // Like the invoice payment action, this uses the customer placeholder
                    // FinalCustomerId, not the estimate's own Id.
                    estimateResults.Add(new Action() { ActionText = "Create Invoice", Command = "qbw:invoice?RecordNumber=^FinalCustomerId^", Icon = "/QBSearchUI;component/res/invoices.gif" });
                    estimateResults.Add(new Action() { ActionText = "Email", Command = "qbs:email_transaction?Type=Estimate&RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/mail.gif" });
                    return estimateResults;
                case EntityTypes.SALES_RECEIPT:
                    List<Action> salesReceiptResult = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:cashsale?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
                    };
                    salesReceiptResult.Add(new Action() { ActionText = "Email", Command = "qbs:email_transaction?Type=SalesReceipt&RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/mail.gif" });
                    return salesReceiptResult;
                case EntityTypes.CREDIT_MEMO:
                    List<Action> creditMemos = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:creditmemo?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    creditMemos.Add(new Action() { ActionText = "Email", Command = "qbs:email_transaction?Type=CreditMemo&RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/mail.gif" });

                    return creditMemos;
                case EntityTypes.SALES_ORDER:
                    List<Action> salesOrder = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:salesordermenu?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    salesOrder.Add(new Action() { ActionText = "Email", Command = "qbs:email_transaction?Type=SalesOrder&RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/mail.gif" });

                    return salesOrder;

                case EntityTypes.PURCHASE_ORDER:
                    List<Action> purchaseOrder = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:purchord?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    purchaseOrder.Add(new Action() { ActionText = "Email", Command = "qbs:email_transaction?Type=PurchaseOrder&RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/mail.gif" });

                    return purchaseOrder;

                case EntityTypes.BILL:
                    List<Action> bill = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:bill?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    // Same pattern as invoices: a non-Bill or null searchItem, or any IsPaid text
                    // other than "0", leaves Open as the only bill action.
                    Bill objBill = searchItem as Bill;
                    if (objBill != null && objBill.IsPaid == "0")
                    {
                        // Resolved from a VendorId property at execution time, and passed under
                        // the parameter name VendorToGoTo.
                        bill.Add(new Action() { ActionText = "Pay Bill", Command = "qbw:paybills?VendorToGoTo=^VendorId^", Icon = "/QBSearchUI;component/res/accept-payment.gif" });
                    }
                    return bill;
                case EntityTypes.CREDIT_CARDCHARGE:
                    List<Action> creditcard = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:ccard?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return creditcard;
                case EntityTypes.CHECK:
                    List<Action> checks = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:check?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return checks;
                case EntityTypes.JOURNAL_ENTRY:
                    List<Action> journalEntries = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:genjrnl?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return journalEntries;
                case EntityTypes.TRANSFERS:
                    List<Action> transfers = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:transfer?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return transfers;
                case EntityTypes.LIABILITY_ADJUSTMENT:
                    List<Action> liabilityAdjustments = new List<Action>() {
   new Action(){ActionText="Open",Command="qbs:liability_adjustment?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return liabilityAdjustments;
                case EntityTypes.YTD_ADJUSTMENT:
                    List<Action> ytdAdjustments = new List<Action>() {
   new Action(){ActionText="Open",Command="qbs:ytd_adjustment?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return ytdAdjustments;
                case EntityTypes.DEPOSIT:
                    List<Action> deposits = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:deposit?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return deposits;
                case EntityTypes.BILL_CREDITS:
                    List<Action> billCredits = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:billcr?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return billCredits;
                case EntityTypes.BILL_PAYMENTS:
                    List<Action> billPayments = new List<Action>() {
   new Action(){ActionText="Open",Command="qbs:bill_payment?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return billPayments;
                case EntityTypes.BILL_CCARD:
                    List<Action> billCards = new List<Action>() {
   new Action(){ActionText="Open",Command="qbs:bill_ccard?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return billCards;
                case EntityTypes.CCARD_CREDITS:
                    List<Action> crediCardCredits = new List<Action>() {
   new Action(){ActionText="Open",Command="qbs:ccard_credit?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return crediCardCredits;
                case EntityTypes.ITEM_RECEIPTS:
                    List<Action> itemReceipts = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:itemreceipt?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return itemReceipts;
                case EntityTypes.INVENTORY_ADJUSTMENT:
                    List<Action> inventoryAdjusts = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:adjust_qoh?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return inventoryAdjusts;
                case EntityTypes.TIME_ACTIVITY:
                    List<Action> timeActivities = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:timeactivity?RecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return timeActivities;
                case EntityTypes.TODO_LIST:
                    List<Action> todoResult = new List<Action>() {
   new Action(){ActionText="Edit",Command="qbw:edit_list_element?ListType=ToDo&RecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"},
   new Action(){ActionText="ToDo List",Command="qbw:todo_center" ,Icon="/QBSearchUI;component/res/Items-List.gif"}

 };
                    return todoResult;
                case EntityTypes.SALES_TAX_PAYMENTS:
                    List<Action> salesTaxPayments = new List<Action>() {
   new Action(){ActionText="Open",Command="qbs:sales_tax_payment?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return salesTaxPayments;
                case EntityTypes.STATEMENT_CHARGE:
                    List<Action> statementCharges = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:statement_charges?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    statementCharges.Add(new Action() { ActionText = "Email", Command = "qbs:email_transaction?Type=Statement&RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/mail.gif" });

                    return statementCharges;
                case EntityTypes.PAYCHECK:
                    List<Action> payChecks = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:paycheck?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}

 };
                    return payChecks;

                case EntityTypes.BUILD_ASSEMBLY:
                    List<Action> buildAssemblies = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:buildassembly?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return buildAssemblies;

                case EntityTypes.PAYROLL_LIABILITY_CHECK:
                    List<Action> payrollLiabilityChecks = new List<Action>() {
   new Action(){ActionText="Open",Command="qbw:liability_check?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return payrollLiabilityChecks;
                case EntityTypes.CCARD_REFUND:
                    List<Action> cardRefunds = new List<Action>() {
   new Action(){ActionText="Open",Command="qbs:ccard_refund?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return cardRefunds;
                case EntityTypes.INVENTORY_TRANSFER:
                    List<Action> inventoryTransfers = new List<Action>() {
   new Action(){ActionText="Open",Command="qbs:inventory_transfer?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return inventoryTransfers;



                // These case labels fall through to one shared list. Every item kind edits through
                // ListType=Items and offers the Items List command.
                case EntityTypes.FIXED_ASSET_ITEM:
                case EntityTypes.ITEM_ASSEMBLIES:
                case EntityTypes.ITEM_GROUP:
                case EntityTypes.ITEM_SALES_TAX_GROUP:
                case EntityTypes.ITEM_INVENTORY:
                case EntityTypes.ITEM_LIST:
                case EntityTypes.ITEM_PAYMENT:
                case EntityTypes.ITEM_SALES_TAX:
                case EntityTypes.ITEM_SUBTOTAL:
                    List<Action> itemResults = new List<Action>() {
                    new Action(){ActionText="Edit",Command="qbw:edit_list_element?ListType=Items&RecordNumber=^Id^" ,Icon="/QBSearchUI;component/res/Edit.gif"}

                };
                    itemResults.Add(new Action() { ActionText = "Items List", Command = "qbw:items", Icon = "/QBSearchUI;component/res/Items-List.gif" });
                    return itemResults;
                case EntityTypes.ACCOUNT:
                    List<Action> accountResults = new List<Action>() {
   new Action(){ActionText="Open",Command="qbs:open_account?RecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"},
   new Action(){ActionText="Chart of Accounts",Command="qbw:accounts",Icon="/QBSearchUI;component/res/Chart-of-Accounts.gif"}
 };
                    return accountResults;
                case EntityTypes.MENU_ITEM:
                    // searchItem must be a MenuItem for this type, because isAvailable is read
                    // straight from the cast result.
                    MenuItem menuItemObject = searchItem as MenuItem;
                    // Starts empty, so an unavailable menu item yields an empty action list rather
                    // than an exception.
                    List<Action> menuResults = new List<Action>();
                    if (menuItemObject.isAvailable)
                    {
                        menuResults.Add(new Action() { ActionText = "Locate Menu", Command = "qbs:locate_menu?RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/show-menu-items.gif" });
                        // Launch and Add to Favourites need both flags. Available but not
                        // launchable gives only Locate Menu; available and launchable gives all
                        // three actions, in that order.
                        if(menuItemObject.canLaunch)
                        {
                            menuResults.Add(new Action() { ActionText = "Launch", Command = "qbs:launch_menu?RecordNumber=^Id^", Icon = "/QBSearchUI;component/res/File.gif" });
                            // The target parameter is named MenuId, but it is still filled from
                            // the item's Id property.
                            menuResults.Add(new Action() { ActionText = "Add to Favourites", Command = "qbw:addtofavorites?MenuId=^Id^", Icon = "/QBSearchUI;component/res/add-to-favorites.gif" });
                        }
                    }
                    return menuResults;

                case EntityTypes.SUPERCHECK:
                    List<Action> supercheckResult = new List<Action>() {
                    new Action(){ActionText="Open",Command="qbw:supercheque?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
                    };
                    return supercheckResult;
                case EntityTypes.SUSPENSEPAYCHECK:
                    List<Action> suspenseChequeResult = new List<Action>() {
                    new Action(){ActionText="Open",Command="qbw:suspensecheque?MasterRecordNumber=^Id^",Icon="/QBSearchUI;component/res/File.gif"}
 };
                    return suspenseChequeResult;

                // Any EntityTypes member without a case here makes every call for that type throw,
                // so a new entity kind needs its own case.
                default:
                    throw new NotSupportedException("Unknown entity type: " + type);
            }
        }
    }

    /// <summary>
    /// One entry in a result's action menu. The display text and icon path are for the UI, and
    /// Command is the template that Execute fills from SearchItem.
    /// </summary>
    public class Action
    {
        /// <summary>
        /// The object whose properties supply placeholder values. GetActions never sets it, and
        /// Execute does nothing while it is null.
        /// </summary>
        public SearchItem SearchItem { get; set; }
        public string ActionText { get; set; }
        /// <summary>
        /// The command template. Each placeholder is a property name enclosed in carets, such as
        /// ^Id^.
        /// </summary>
        public string Command { get; set; }
        public string Icon { get; set; }
        /// <summary>
        /// Runs nothing and returns silently when SearchItem is null. Any exception during
        /// substitution or execution is logged and swallowed, so the caller gets no failure signal.
        /// </summary>
        public void Execute()
        {
            try
            {
                 if (this.SearchItem != null)
                {
                  

                    string command = this.Command;
                    if (!string.IsNullOrEmpty(command))
                    {
                       

                        // Replaces placeholders left to right, always taking the first remaining
                        // caret pair. For example, with Id 42, "qbw:invoice?RecordNumber=^Id^"
                        // gives replaceTxt "Id" and becomes "qbw:invoice?RecordNumber=42". The
                        // next pass finds no caret and leaves the loop.
                        while (true)
                        {
                            int i0 = command.IndexOf("^");
                            int i1 = command.IndexOf("^", i0 + 1);

                            // A single unmatched caret also ends the loop, and that caret is left
                            // in the command unchanged.
                            if (i0 == -1 || i1 == -1)
                                break;
                            string replaceTxt = command.Substring(i0 + 1, i1 - i0 - 1);
                            if (!string.IsNullOrEmpty(replaceTxt))
                            {

                                Type type = this.SearchItem.GetType();
                                // GetProperty finds public properties only, and matches the exact
                                // case. A missing property leaves prop null, and a null property
                                // value fails on ToString. Either way the outer catch logs the
                                // exception and the command is never sent.
                                PropertyInfo prop = type.GetProperty(replaceTxt);
                                {
                                    var value = prop.GetValue(this.SearchItem, null);
                                    // Replace swaps every occurrence of the same placeholder at
                                    // once, so a name that repeats in the template is resolved in
                                    // one pass.
                                    command = command.Replace("^" + replaceTxt + "^", value.ToString());
                                }
                            }
                        }
                    }
                   

                    // Reached only after every placeholder has been resolved. An empty or null
                    // Command skips substitution and is passed on unchanged.
                    QBDataRetrieverProxy.ExecuteQBCommand(command);
                }
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
            }
        }
    }
    /// <summary>
    /// One-way WPF converter. The bound value must be a FilterItem, and the converter parameter
    /// chooses whether the first or the second filter is shown.
    /// </summary>
    public class FilterDisplayConverter : IValueConverter
    {
        /// <summary>
        /// Captured once, when the type is initialized, from the culture of the thread that first
        /// uses the class. The culture argument passed to Convert is ignored for title casing.
        /// </summary>
        static System.Globalization.CultureInfo cultureInfo = System.Threading.Thread.CurrentThread.CurrentCulture;
        static System.Globalization.TextInfo textInfo = cultureInfo.TextInfo;
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            try
            {
                // A value that is not a FilterItem throws here, and the catch turns that into an
                // empty label.
                FilterItem filterItem = (FilterItem)value;
                // Only the exact text "FirstFilter" selects the first filter. Any other parameter
                // shows the second, and a null parameter throws and gives an empty string. If
                // AsText returned "sales orders" with a count of 5, the label would be "Sales
                // Orders (5)". ToTitleCase leaves words that are entirely upper case as they are.
                if (parameter.ToString().Equals("FirstFilter"))
                    return textInfo.ToTitleCase(EntityType.AsText(filterItem.FirstFilter)) + " (" + filterItem.FirstFilterCount + ")";
                else
                    return textInfo.ToTitleCase(EntityType.AsText(filterItem.SecondFilter)) + " (" + filterItem.SecondFilterCount + ")";
            }
            catch (Exception ex)
            {
                Logger.Log(ex);
                return string.Empty;
            }
        }

        /// <summary>
        /// Only one-way bindings are supported, since converting a label back always throws.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }

        /// <summary>
        /// One-way converter for amount strings. It shows the magnitude only, always with two
        /// decimal places.
        /// </summary>
        public class AmountDisplayConverter : IValueConverter
        {
            object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                // The cast happens before the try block, so a bound value that is not a string
                // throws out of the converter instead of being logged.
                string amount = (string)value;
                try
                {
                    // Null or empty amounts display as blank rather than as 0.00.
                    if (string.IsNullOrEmpty(amount))
                        return string.Empty;
                    double dVal = 0;
                    // Parsing uses the binding's culture and allows only a decimal point and a
                    // leading sign. Thousands separators, exponents and surrounding spaces make
                    // parsing fail, which produces an empty string: for example "1,234.50" under
                    // en-US.
                    if (double.TryParse(amount, System.Globalization.NumberStyles.AllowDecimalPoint | System.Globalization.NumberStyles.AllowLeadingSign, culture, out dVal))
                    {
                        // Drops the sign, so -12.5 and 12.5 both display as "12.50". Callers that
                        // need debit or credit direction must show it some other way.
                        if (dVal < 0)
                            dVal = dVal * -1;

                        // Rounds to two places, so 3.456 becomes "3.46". With no format provider
                        // given, the current thread culture decides the decimal separator, which
                        // may differ from the culture used for parsing.
                        return string.Format("{0:0.00}", dVal);
                    }
                    else
                        return string.Empty;
                }
                catch (Exception ex)
                {
                    // TryParse itself does not throw on bad text, so this catch mainly covers
                    // failures in formatting.
                    Logger.Log(ex);
                    return string.Empty;
                }
            }

            /// <summary>
            /// Converting an amount back to its source always throws, so bindings using this
            /// converter must be one-way.
            /// </summary>
            object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
            {
                throw new NotSupportedException();
            }
        }

}
