/*
 * Decides whether a search result's header is shown. Convert reads the SearchItem's Type, casts
 * the value to the matching entity class, and returns Collapsed when that entity's key field is
 * null or empty; the key field is mostly Amount, otherwise a name, price or account field.
 * Employees are collapsed unconditionally, and an inventory adjustment also collapses on a zero
 * amount. Types with no matching block, and any exception, yield Visible. Only one direction is
 * supported, since ConvertBack throws.
 */
using System;
using System.Windows;
using System.Windows.Data;

namespace QBSearchUI
{
	public class HeaderTextDisplayConverter : IValueConverter
	{

		#region IValueConverter Members



		/// <summary>
		/// Each type test is a separate if, not else-if, so the tests run in turn until one
		/// returns. Because all of them compare the same Type value, only the block for that type
		/// can collapse the header, and a type absent from the list reaches the final Visible. A
		/// new entity type needs its own block here, or its header stays visible.
		/// </summary>
		public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			// Everything sits in one try. A null value, a value that is not a SearchItem, or a
			// Type tag that does not match the value's real class throws on the cast, is logged,
			// and leaves the header Visible rather than Collapsed.
			try
			{ if(((SearchItem)value).Type == EntityTypes.INVOICE)
			{
				// Amount is tested with IsNullOrEmpty only, so an Invoice whose Amount text is "0"
				// still shows the header; only the inventory adjustment block below also checks
				// for zero.
				Invoice iv = (Invoice)value;
				if (String.IsNullOrEmpty(iv.Amount))
				{
					// Collapsed removes the header from layout, unlike Hidden, which would keep
					// its space.
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.CUSTOMER)
			{
				// Name-like entities (customer, vendor, other names) are tested on CompanyName
				// instead of an amount.
				Customer cust = (Customer)value;

				if (String.IsNullOrEmpty(cust.CompanyName))
				{
					return System.Windows.Visibility.Collapsed;
				}

			}
			if (((SearchItem)value).Type == EntityTypes.VENDOR)
			{
				Vendor vendor = (Vendor)value;
				if (String.IsNullOrEmpty(vendor.CompanyName))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.EMPLOYEE)
			{
				// Employee records collapse the header, whatever their fields hold.
				return System.Windows.Visibility.Collapsed;
			}
			if (((SearchItem)value).Type == EntityTypes.ESTIMATE)
			{
				Estimate estimate = (Estimate)value;
				if (String.IsNullOrEmpty(estimate.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.BILL)
			{
				Bill bill = (Bill)value;
				if (String.IsNullOrEmpty(bill.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			
			if (((SearchItem)value).Type == EntityTypes.BILL_CCARD)
			{
				BillCCard billCCard = (BillCCard)value;
				if (String.IsNullOrEmpty(billCCard.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.BILL_CREDITS)
			{
				BillCredit billCredit = (BillCredit)value;
				if (String.IsNullOrEmpty(billCredit.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.BILL_PAYMENTS)
			{
				BillPayment billPayment = (BillPayment)value;
				if (String.IsNullOrEmpty(billPayment.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}

				// Blocks differ only in entity class and tested field; the shifted indentation
				// here does not change the flow, as every block sits at the same level inside the
				// try.
				if (((SearchItem)value).Type == EntityTypes.SALES_TAX_PAYMENTS)
				{
					SalesTaxPayment salesTaxPayment = (SalesTaxPayment)value;
					if (String.IsNullOrEmpty(salesTaxPayment.Amount))
					{
						return System.Windows.Visibility.Collapsed;
					}
				}

			if (((SearchItem)value).Type == EntityTypes.ITEM_RECEIPTS)
			{
				ItemReceipts itemReceipts = (ItemReceipts)value;
				if (String.IsNullOrEmpty(itemReceipts.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			

			if (((SearchItem)value).Type == EntityTypes.CREDIT_CARDCHARGE)
			{
				CreditCardCharge creditCardCharge = (CreditCardCharge)value;
				if (String.IsNullOrEmpty(creditCardCharge.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.CCARD_CREDITS)
			{
				CCardCredit cCardCredit = (CCardCredit)value;
				if (String.IsNullOrEmpty(cCardCredit.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.CCARD_REFUND)
			{
				CCardRefund cCardRefund = (CCardRefund)value;
				if (String.IsNullOrEmpty(cCardRefund.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.CREDIT_MEMO)
			{
				CreditMemo creditMemo = (CreditMemo)value;
				if (String.IsNullOrEmpty(creditMemo.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}

			if (((SearchItem)value).Type == EntityTypes.SALES_ORDER)
			{
				SalesOrder salesOrder = (SalesOrder)value;
				if (String.IsNullOrEmpty(salesOrder.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.PURCHASE_ORDER)
			{
				PurchaseOrder purchaseOrder = (PurchaseOrder)value;
				if (String.IsNullOrEmpty(purchaseOrder.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}

			if (((SearchItem)value).Type == EntityTypes.PAYMENT)
			{
				Payment payment = (Payment)value;
				if (String.IsNullOrEmpty(payment.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.SALES_RECEIPT)
			{
				SalesReceipt salesReceipt = (SalesReceipt)value;
				if (String.IsNullOrEmpty(salesReceipt.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.CHECK)
			{
				Check check = (Check)value;
				if (String.IsNullOrEmpty(check.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.DEPOSIT)
			{
				Deposit deposit = (Deposit)value;
				if (String.IsNullOrEmpty(deposit.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}

			if (((SearchItem)value).Type == EntityTypes.JOURNAL_ENTRY)
			{
				JournalEntry journalEntry = (JournalEntry)value;
				if (String.IsNullOrEmpty(journalEntry.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.BUILD_ASSEMBLY)
			{
				BuildAssembly buildAssembly = (BuildAssembly)value;
				// Build assemblies and inventory transfers are tested on ItemName rather than
				// Amount.
				if (String.IsNullOrEmpty(buildAssembly.ItemName))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}


			if (((SearchItem)value).Type == EntityTypes.INVENTORY_ADJUSTMENT)
			{
				InventoryAdjustment inventoryAdjustment = (InventoryAdjustment)value;
				// The || short-circuits, so Double.Parse runs only on non-empty text, under the
				// current culture. For example, "0.00" parses to 0 and collapses, while "12.5"
				// stays visible. Text that fails to parse throws into the catch and yields
				// Visible.
				if (String.IsNullOrEmpty(inventoryAdjustment.Amount) || Double.Parse(inventoryAdjustment.Amount)==0)
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.STATEMENT_CHARGE)
			{
				StatementCharge statementCharge = (StatementCharge)value;
				if (String.IsNullOrEmpty(statementCharge.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.TRANSFERS)
			{
				Transfer transfer = (Transfer)value;
				if (String.IsNullOrEmpty(transfer.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}

			if (((SearchItem)value).Type == EntityTypes.INVENTORY_TRANSFER)
			{
				InventoryTransfer inventoryTransfer = (InventoryTransfer)value;
				if (String.IsNullOrEmpty(inventoryTransfer.ItemName))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.OTHER_NAMES)
			{
				OtherName otherName = (OtherName)value;
				if (String.IsNullOrEmpty(otherName.CompanyName))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}

			if (((SearchItem)value).Type == EntityTypes.PAYROLL_ITEM)
			{
				PayrollItem payrollItem = (PayrollItem)value;
				// Payroll items are tested on AccountName and price levels on RoundToAmount.
				if (String.IsNullOrEmpty(payrollItem.AccountName))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.PRICE_LEVEL)
			{
				PriceLevel priceLevel = (PriceLevel)value;
				if (String.IsNullOrEmpty(priceLevel.RoundToAmount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.PAYCHECK)
			{
				PayCheck payCheck = (PayCheck)value;
				if (String.IsNullOrEmpty(payCheck.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
			if (((SearchItem)value).Type == EntityTypes.PAYROLL_LIABILITY_CHECK)
			{
				PayrollLiabilityCheck payrollLiabilityCheck = (PayrollLiabilityCheck)value;
				if (String.IsNullOrEmpty(payrollLiabilityCheck.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}

			if (((SearchItem)value).Type == EntityTypes.LIABILITY_ADJUSTMENT)
			{
				LiabilityAdjustment liabilityAdjustment = (LiabilityAdjustment)value;
				if (String.IsNullOrEmpty(liabilityAdjustment.Amount))
				{
					return System.Windows.Visibility.Collapsed;
				}
			}
				if (((SearchItem)value).Type == EntityTypes.YTD_ADJUSTMENT)
				{
					YTDAdjustment ytdAdjustment = (YTDAdjustment)value;
					if (String.IsNullOrEmpty(ytdAdjustment.Amount))
					{
						return System.Windows.Visibility.Collapsed;
					}
				}

			if (((SearchItem)value).Type == EntityTypes.TIME_ACTIVITY)
				{
					TimeActivity timeAct = (TimeActivity)value;
					// Time activities are tested on JobOrCustomerName.
					if (String.IsNullOrEmpty(timeAct.JobOrCustomerName))
					{
						return System.Windows.Visibility.Collapsed;
					}
				}

				// Nine item-like types share one check through the Item class, so each must be an
				// Item at runtime or the cast throws and the header stays Visible. They collapse
				// when SalesPriceAmount is empty.
				if (((SearchItem)value).Type == EntityTypes.ITEM_ASSEMBLIES ||
					 ((SearchItem)value).Type == EntityTypes.ITEM_GROUP ||
					 ((SearchItem)value).Type == EntityTypes.ITEM_INVENTORY ||
					 ((SearchItem)value).Type == EntityTypes.ITEM_LIST ||
					 ((SearchItem)value).Type == EntityTypes.ITEM_PAYMENT ||
					 ((SearchItem)value).Type == EntityTypes.ITEM_SALES_TAX ||
					 ((SearchItem)value).Type == EntityTypes.ITEM_SALES_TAX_GROUP ||
						((SearchItem)value).Type == EntityTypes.FIXED_ASSET_ITEM ||
						((SearchItem)value).Type == EntityTypes.ITEM_SUBTOTAL)
				{
					Item item = (Item)value;
					if (String.IsNullOrEmpty(item.SalesPriceAmount))
					{
						return System.Windows.Visibility.Collapsed;
					}
				}
				if (((SearchItem)value).Type == EntityTypes.SUPERCHECK)
				{
					SuperCheck supercheck = (SuperCheck)value;
					if (String.IsNullOrEmpty(supercheck.Amount))
					{
						return System.Windows.Visibility.Collapsed;
					}
				}

				// This is the last block; a type matching none of the tests above goes straight to
				// the final return.
				if (((SearchItem)value).Type == EntityTypes.SUSPENSEPAYCHECK)
				{
					SuspensePayCheck suspensePayCheck = (SuspensePayCheck)value;
					if (String.IsNullOrEmpty(suspensePayCheck.Amount))
					{
						return System.Windows.Visibility.Collapsed;
					}
				}
			}
			catch (Exception ex)
			{
				// Any failure is logged and swallowed, and the method then falls to Visible, so an
				// error shows the header rather than hiding it.
				Logger.Log(ex);
			}
			// Reached when no block returned Collapsed: unlisted types, non-empty key fields, or a
			// logged exception.
			return System.Windows.Visibility.Visible;

		}

		/// <summary>
		/// Back-conversion is not supported, so a two-way binding through this converter would
		/// throw here.
		/// </summary>
		public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
		{
			throw new NotSupportedException();
		}

		#endregion
	}
}
