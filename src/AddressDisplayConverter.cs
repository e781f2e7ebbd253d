/*
 * Turns a search result row into one display string of its address for a WPF binding. Convert
 * reads the item's Type tag through the SearchItem base and picks the matching concrete record
 * class. It then joins that record's five address lines, skipping empty ones and following each
 * kept line with a space. Types without a branch, and any exception during the casts or reads, end
 * in the literal "Nil"; exceptions are passed to Logger.Log first. Conversion runs one way only,
 * because ConvertBack throws.
 */
using System;
using System.Text;
using System.Windows.Data;

namespace QBSearchUI
{
    /// <summary>
    /// Holds no fields, so nothing is shared between conversions. Both members implement
    /// IValueConverter explicitly, so they can only be called through that interface, which is how
    /// the binding engine reaches them.
    /// </summary>
    public class AddressDisplayConverter : IValueConverter
    {
        #region IValueConverter Members

        /// <summary>
        /// The binding engine calls this with the bound item as value. targetType, parameter and
        /// culture are never read, so the output does not change with culture or converter
        /// parameter. The result is the joined string when a branch matches, an empty string when
        /// all five lines of the matched record are empty, and "Nil" otherwise.
        /// </summary>
        object IValueConverter.Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // Every cast and every .Length read below can throw. That happens for a null value, a
            // value not derived from SearchItem, a Type tag that does not match the concrete
            // class, or a null address line. All of these land in the catch, so a single null line
            // discards the whole address instead of giving a partial one.
            try
            {
                // Each test re-casts value to SearchItem and reads Type again. The chain is tried
                // top to bottom and the first matching tag returns, so a tag placed lower in the
                // chain costs more comparisons.
                if (((SearchItem)value).Type == EntityTypes.INVOICE)
                {
                    // The tag decides the cast. If an object reports INVOICE but is not an
                    // Invoice, this throws InvalidCastException and the row shows "Nil".
                    Invoice oInvoice = (Invoice)value;
                    // Declared without a value because the next line assigns it. The first step
                    // uses = and the rest use +=, so moving a later line above the first would
                    // wipe out the lines appended before it.
                    string addressLine;
                    addressLine = oInvoice.AddressLine1.Length > 0 ? oInvoice.AddressLine1 + " " : "";
                    addressLine += oInvoice.AddressLine2.Length > 0 ? oInvoice.AddressLine2 + " " : "";
                    addressLine += oInvoice.AddressLine3.Length > 0 ? oInvoice.AddressLine3 + " " : "";
                    addressLine += oInvoice.AddressLine4.Length > 0 ? oInvoice.AddressLine4 + " " : "";
                    addressLine += oInvoice.AddressLine5.Length > 0 ? oInvoice.AddressLine5 + " " : "";
                    // The returned text ends with a space whenever any line was kept. It is the
                    // empty string, not "Nil", when all five lines were empty. The remaining
                    // branches repeat this build step for step.
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.CUSTOMER)
                {
                    // Same five-line join as the invoice branch, applied to a Customer. A change
                    // to the separator or the skip rule has to be made in every branch to keep the
                    // types consistent.
                    Customer oCustomer = (Customer)value;
                    string addressLine;
                    addressLine = oCustomer.AddressLine1.Length > 0 ? oCustomer.AddressLine1 + " " : "";
                    addressLine += oCustomer.AddressLine2.Length > 0 ? oCustomer.AddressLine2 + " " : "";
                    addressLine += oCustomer.AddressLine3.Length > 0 ? oCustomer.AddressLine3 + " " : "";
                    addressLine += oCustomer.AddressLine4.Length > 0 ? oCustomer.AddressLine4 + " " : "";
                    addressLine += oCustomer.AddressLine5.Length > 0 ? oCustomer.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.VENDOR)
                {
                    Vendor oVendor = (Vendor)value;
                    string addressLine;
                    addressLine = oVendor.AddressLine1.Length > 0 ? oVendor.AddressLine1 + " " : "";
                    addressLine += oVendor.AddressLine2.Length > 0 ? oVendor.AddressLine2 + " " : "";
                    addressLine += oVendor.AddressLine3.Length > 0 ? oVendor.AddressLine3 + " " : "";
                    addressLine += oVendor.AddressLine4.Length > 0 ? oVendor.AddressLine4 + " " : "";
                    addressLine += oVendor.AddressLine5.Length > 0 ? oVendor.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.EMPLOYEE)
                {
                    Employee oEmployee = (Employee)value;
                    string addressLine;
                    addressLine = oEmployee.AddressLine1.Length > 0 ? oEmployee.AddressLine1 + " " : "";
                    addressLine += oEmployee.AddressLine2.Length > 0 ? oEmployee.AddressLine2 + " " : "";
                    addressLine += oEmployee.AddressLine3.Length > 0 ? oEmployee.AddressLine3 + " " : "";
                    addressLine += oEmployee.AddressLine4.Length > 0 ? oEmployee.AddressLine4 + " " : "";
                    addressLine += oEmployee.AddressLine5.Length > 0 ? oEmployee.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.ESTIMATE)
                {
                    // Newlines inside a stored line pass through unchanged, so a line that already
                    // holds a line break still spans several rows even though lines are joined
                    // with spaces.
                    Estimate oEstimate = (Estimate)value;
                    string addressLine;
                    addressLine = oEstimate.AddressLine1.Length > 0 ? oEstimate.AddressLine1 + " " : "";
                    addressLine += oEstimate.AddressLine2.Length > 0 ? oEstimate.AddressLine2 + " " : "";
                    addressLine += oEstimate.AddressLine3.Length > 0 ? oEstimate.AddressLine3 + " " : "";
                    addressLine += oEstimate.AddressLine4.Length > 0 ? oEstimate.AddressLine4 + " " : "";
                    addressLine += oEstimate.AddressLine5.Length > 0 ? oEstimate.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.BILL)
                {
                    Bill oBill = (Bill)value;
                    string addressLine;
                    addressLine = oBill.AddressLine1.Length > 0 ? oBill.AddressLine1 + " " : "";
                    addressLine += oBill.AddressLine2.Length > 0 ? oBill.AddressLine2 + " " : "";
                    addressLine += oBill.AddressLine3.Length > 0 ? oBill.AddressLine3 + " " : "";
                    addressLine += oBill.AddressLine4.Length > 0 ? oBill.AddressLine4 + " " : "";
                    addressLine += oBill.AddressLine5.Length > 0 ? oBill.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.CREDIT_CARDCHARGE)
                {
                    CreditCardCharge oCreditCCard = (CreditCardCharge)value;
                    string addressLine;
                    addressLine = oCreditCCard.AddressLine1.Length > 0 ? oCreditCCard.AddressLine1 + " " : "";
                    addressLine += oCreditCCard.AddressLine2.Length > 0 ? oCreditCCard.AddressLine2 + " " : "";
                    addressLine += oCreditCCard.AddressLine3.Length > 0 ? oCreditCCard.AddressLine3 + " " : "";
                    addressLine += oCreditCCard.AddressLine4.Length > 0 ? oCreditCCard.AddressLine4 + " " : "";
                    addressLine += oCreditCCard.AddressLine5.Length > 0 ? oCreditCCard.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.CREDIT_MEMO)
                {
                    CreditMemo oCreditMemo = (CreditMemo)value;
                    string addressLine;
                    addressLine = oCreditMemo.AddressLine1.Length > 0 ? oCreditMemo.AddressLine1 + " " : "";
                    addressLine += oCreditMemo.AddressLine2.Length > 0 ? oCreditMemo.AddressLine2 + " " : "";
                    addressLine += oCreditMemo.AddressLine3.Length > 0 ? oCreditMemo.AddressLine3 + " " : "";
                    addressLine += oCreditMemo.AddressLine4.Length > 0 ? oCreditMemo.AddressLine4 + " " : "";
                    addressLine += oCreditMemo.AddressLine5.Length > 0 ? oCreditMemo.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.SALES_ORDER)
                {
                    SalesOrder oSalesOrder = (SalesOrder)value;
                    string addressLine;
                    addressLine = oSalesOrder.AddressLine1.Length > 0 ? oSalesOrder.AddressLine1 + " " : "";
                    addressLine += oSalesOrder.AddressLine2.Length > 0 ? oSalesOrder.AddressLine2 + " " : "";
                    addressLine += oSalesOrder.AddressLine3.Length > 0 ? oSalesOrder.AddressLine3 + " " : "";
                    addressLine += oSalesOrder.AddressLine4.Length > 0 ? oSalesOrder.AddressLine4 + " " : "";
                    addressLine += oSalesOrder.AddressLine5.Length > 0 ? oSalesOrder.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.PURCHASE_ORDER)
                {
                    // Each branch declares its own addressLine local, so nothing carries over
                    // between calls or between rows.
                    PurchaseOrder oPurchaseOrder = (PurchaseOrder)value;
                    string addressLine;
                    addressLine = oPurchaseOrder.AddressLine1.Length > 0 ? oPurchaseOrder.AddressLine1 + " " : "";
                    addressLine += oPurchaseOrder.AddressLine2.Length > 0 ? oPurchaseOrder.AddressLine2 + " " : "";
                    addressLine += oPurchaseOrder.AddressLine3.Length > 0 ? oPurchaseOrder.AddressLine3 + " " : "";
                    addressLine += oPurchaseOrder.AddressLine4.Length > 0 ? oPurchaseOrder.AddressLine4 + " " : "";
                    addressLine += oPurchaseOrder.AddressLine5.Length > 0 ? oPurchaseOrder.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.SALES_RECEIPT)
                {
                    SalesReceipt oSalesReceipt = (SalesReceipt)value;
                    string addressLine;
                    addressLine = oSalesReceipt.AddressLine1.Length > 0 ? oSalesReceipt.AddressLine1 + " " : "";
                    addressLine += oSalesReceipt.AddressLine2.Length > 0 ? oSalesReceipt.AddressLine2 + " " : "";
                    addressLine += oSalesReceipt.AddressLine3.Length > 0 ? oSalesReceipt.AddressLine3 + " " : "";
                    addressLine += oSalesReceipt.AddressLine4.Length > 0 ? oSalesReceipt.AddressLine4 + " " : "";
                    addressLine += oSalesReceipt.AddressLine5.Length > 0 ? oSalesReceipt.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.CHECK)
                {
                    Check oCheck = (Check)value;
                    string addressLine;
                    addressLine = oCheck.AddressLine1.Length > 0 ? oCheck.AddressLine1 + " " : "";
                    addressLine += oCheck.AddressLine2.Length > 0 ? oCheck.AddressLine2 + " " : "";
                    addressLine += oCheck.AddressLine3.Length > 0 ? oCheck.AddressLine3 + " " : "";
                    addressLine += oCheck.AddressLine4.Length > 0 ? oCheck.AddressLine4 + " " : "";
                    addressLine += oCheck.AddressLine5.Length > 0 ? oCheck.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.BILL_CCARD)
                {
                    BillCCard oBillCCard = (BillCCard)value;
                    string addressLine;
                    addressLine = oBillCCard.AddressLine1.Length > 0 ? oBillCCard.AddressLine1 + " " : "";
                    addressLine += oBillCCard.AddressLine2.Length > 0 ? oBillCCard.AddressLine2 + " " : "";
                    addressLine += oBillCCard.AddressLine3.Length > 0 ? oBillCCard.AddressLine3 + " " : "";
                    addressLine += oBillCCard.AddressLine4.Length > 0 ? oBillCCard.AddressLine4 + " " : "";
                    addressLine += oBillCCard.AddressLine5.Length > 0 ? oBillCCard.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.BILL_CREDITS)
                {
                    // The tag BILL_CREDITS pairs with the class BillCredit. Further down,
                    // CCARD_CREDITS pairs with CCardCredit and ITEM_RECEIPTS with ItemReceipts.
                    // Tag and class names follow no single pattern, so each pairing has to be
                    // checked by hand when a type is added.
                    BillCredit oBillCredit = (BillCredit)value;
                    string addressLine;
                    addressLine = oBillCredit.AddressLine1.Length > 0 ? oBillCredit.AddressLine1 + " " : "";
                    addressLine += oBillCredit.AddressLine2.Length > 0 ? oBillCredit.AddressLine2 + " " : "";
                    addressLine += oBillCredit.AddressLine3.Length > 0 ? oBillCredit.AddressLine3 + " " : "";
                    addressLine += oBillCredit.AddressLine4.Length > 0 ? oBillCredit.AddressLine4 + " " : "";
                    addressLine += oBillCredit.AddressLine5.Length > 0 ? oBillCredit.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.BILL_PAYMENTS)
                {
                    BillPayment oBillPayment = (BillPayment)value;
                    string addressLine;
                    addressLine = oBillPayment.AddressLine1.Length > 0 ? oBillPayment.AddressLine1 + " " : "";
                    addressLine += oBillPayment.AddressLine2.Length > 0 ? oBillPayment.AddressLine2 + " " : "";
                    addressLine += oBillPayment.AddressLine3.Length > 0 ? oBillPayment.AddressLine3 + " " : "";
                    addressLine += oBillPayment.AddressLine4.Length > 0 ? oBillPayment.AddressLine4 + " " : "";
                    addressLine += oBillPayment.AddressLine5.Length > 0 ? oBillPayment.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.SALES_TAX_PAYMENTS)
                {
                    SalesTaxPayment oSalesTaxPayment = (SalesTaxPayment)value;
                    string addressLine;
                    addressLine = oSalesTaxPayment.AddressLine1.Length > 0 ? oSalesTaxPayment.AddressLine1 + " " : "";
                    addressLine += oSalesTaxPayment.AddressLine2.Length > 0 ? oSalesTaxPayment.AddressLine2 + " " : "";
                    addressLine += oSalesTaxPayment.AddressLine3.Length > 0 ? oSalesTaxPayment.AddressLine3 + " " : "";
                    addressLine += oSalesTaxPayment.AddressLine4.Length > 0 ? oSalesTaxPayment.AddressLine4 + " " : "";
                    addressLine += oSalesTaxPayment.AddressLine5.Length > 0 ? oSalesTaxPayment.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.ITEM_RECEIPTS)
                {
                    ItemReceipts oItemReceipt = (ItemReceipts)value;
                    string addressLine;
                    addressLine = oItemReceipt.AddressLine1.Length > 0 ? oItemReceipt.AddressLine1 + " " : "";
                    addressLine += oItemReceipt.AddressLine2.Length > 0 ? oItemReceipt.AddressLine2 + " " : "";
                    addressLine += oItemReceipt.AddressLine3.Length > 0 ? oItemReceipt.AddressLine3 + " " : "";
                    addressLine += oItemReceipt.AddressLine4.Length > 0 ? oItemReceipt.AddressLine4 + " " : "";
                    addressLine += oItemReceipt.AddressLine5.Length > 0 ? oItemReceipt.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.CCARD_CREDITS)
                {
                    CCardCredit oCredit = (CCardCredit)value;
                    string addressLine;
                    addressLine = oCredit.AddressLine1.Length > 0 ? oCredit.AddressLine1 + " " : "";
                    addressLine += oCredit.AddressLine2.Length > 0 ? oCredit.AddressLine2 + " " : "";
                    addressLine += oCredit.AddressLine3.Length > 0 ? oCredit.AddressLine3 + " " : "";
                    addressLine += oCredit.AddressLine4.Length > 0 ? oCredit.AddressLine4 + " " : "";
                    addressLine += oCredit.AddressLine5.Length > 0 ? oCredit.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.CCARD_REFUND)
                {
                    // Every class named in this chain must expose AddressLine1 through
                    // AddressLine5 with a Length member, or this file does not compile.
                    CCardRefund oCcard = (CCardRefund)value;
                    string addressLine;
                    addressLine = oCcard.AddressLine1.Length > 0 ? oCcard.AddressLine1 + " " : "";
                    addressLine += oCcard.AddressLine2.Length > 0 ? oCcard.AddressLine2 + " " : "";
                    addressLine += oCcard.AddressLine3.Length > 0 ? oCcard.AddressLine3 + " " : "";
                    addressLine += oCcard.AddressLine4.Length > 0 ? oCcard.AddressLine4 + " " : "";
                    addressLine += oCcard.AddressLine5.Length > 0 ? oCcard.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.OTHER_NAMES)
                {
                    OtherName oOtherName = (OtherName)value;
                    string addressLine;
                    addressLine = oOtherName.AddressLine1.Length > 0 ? oOtherName.AddressLine1 + " " : "";
                    addressLine += oOtherName.AddressLine2.Length > 0 ? oOtherName.AddressLine2 + " " : "";
                    addressLine += oOtherName.AddressLine3.Length > 0 ? oOtherName.AddressLine3 + " " : "";
                    addressLine += oOtherName.AddressLine4.Length > 0 ? oOtherName.AddressLine4 + " " : "";
                    addressLine += oOtherName.AddressLine5.Length > 0 ? oOtherName.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.PAYCHECK)
                {
                    PayCheck oPayCheck = (PayCheck)value;
                    string addressLine;
                    addressLine = oPayCheck.AddressLine1.Length > 0 ? oPayCheck.AddressLine1 + " " : "";
                    addressLine += oPayCheck.AddressLine2.Length > 0 ? oPayCheck.AddressLine2 + " " : "";
                    addressLine += oPayCheck.AddressLine3.Length > 0 ? oPayCheck.AddressLine3 + " " : "";
                    addressLine += oPayCheck.AddressLine4.Length > 0 ? oPayCheck.AddressLine4 + " " : "";
                    addressLine += oPayCheck.AddressLine5.Length > 0 ? oPayCheck.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.PAYROLL_LIABILITY_CHECK)
                {
                    // The local name oCheck is reused here and in the SUPERCHECK branch, each time
                    // with a different type than in the CHECK branch. This compiles because each
                    // else-if block is its own scope.
                    PayrollLiabilityCheck oCheck = (PayrollLiabilityCheck)value;
                    string addressLine;
                    addressLine = oCheck.AddressLine1.Length > 0 ? oCheck.AddressLine1 + " " : "";
                    addressLine += oCheck.AddressLine2.Length > 0 ? oCheck.AddressLine2 + " " : "";
                    addressLine += oCheck.AddressLine3.Length > 0 ? oCheck.AddressLine3 + " " : "";
                    addressLine += oCheck.AddressLine4.Length > 0 ? oCheck.AddressLine4 + " " : "";
                    addressLine += oCheck.AddressLine5.Length > 0 ? oCheck.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.SUPERCHECK)
                {
                    SuperCheck oCheck = (SuperCheck)value;
                    string addressLine;
                    addressLine = oCheck.AddressLine1.Length > 0 ? oCheck.AddressLine1 + " " : "";
                    addressLine += oCheck.AddressLine2.Length > 0 ? oCheck.AddressLine2 + " " : "";
                    addressLine += oCheck.AddressLine3.Length > 0 ? oCheck.AddressLine3 + " " : "";
                    addressLine += oCheck.AddressLine4.Length > 0 ? oCheck.AddressLine4 + " " : "";
                    addressLine += oCheck.AddressLine5.Length > 0 ? oCheck.AddressLine5 + " " : "";
                    return addressLine;
                }
                else if (((SearchItem)value).Type == EntityTypes.SUSPENSEPAYCHECK)
                {
                    // SUSPENSEPAYCHECK is the last tag tested. Any other tag, for example ACCOUNT,
                    // skips every branch and reaches the "Nil" return.
                    SuspensePayCheck ocheck = (SuspensePayCheck)value;
                    string addressLine;
                    addressLine = ocheck.AddressLine1.Length > 0 ? ocheck.AddressLine1 + " " : "";
                    addressLine += ocheck.AddressLine2.Length > 0 ? ocheck.AddressLine2 + " " : "";
                    addressLine += ocheck.AddressLine3.Length > 0 ? ocheck.AddressLine3 + " " : "";
                    addressLine += ocheck.AddressLine4.Length > 0 ? ocheck.AddressLine4 + " " : "";
                    addressLine += ocheck.AddressLine5.Length > 0 ? ocheck.AddressLine5 + " " : "";
                    return addressLine;
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and swallowed, so the binding never sees it. Control
                // then drops to the same "Nil" return as an unmatched tag.
                Logger.Log(ex);
            }
            // Reached both for unmatched tags and for any caught failure, so the display cannot
            // tell the two apart.
            return "Nil";
        }

        /// <summary>
        /// Only display flows through this converter. A TwoWay or OneWayToSource binding that
        /// writes back would reach this method.
        /// </summary>
        object IValueConverter.ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            // This exception is not caught, so it propagates to the binding engine instead of
            // being logged like failures in Convert.
            throw new NotImplementedException();
        }

        #endregion
    }
}
