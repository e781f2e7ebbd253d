using System;

namespace QBSearchUI
{
    /// <summary>
    /// The fields every transaction hit holds at the same positions: the number, the amount and the
    /// address lines. Each kind below adds its own fields after them.
    /// </summary>
    public class Transaction : SearchDataItem
    {
        /// <summary>
        /// Values are SearchData indices starting at 1, as in LiabilityAdjustment; slot 0 is not read
        /// here.
        /// </summary>
        private enum Fields
        {
            DOC_NUM = 1,
            MEMO,
            AMOUNT,
            ADDRESS_LINE1,
            ADDRESS_LINE2,
            ADDRESS_LINE3,
            ADDRESS_LINE4,
            ADDRESS_LINE5
        }

        public Transaction(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        /// <summary>
        /// Text to display for the search result row.
        /// </summary>
        public string DocNum
        {
            get
            {
                if (SearchData.Length > (int)Fields.DOC_NUM)
                    return SearchData[(int)Fields.DOC_NUM].Trim();
                return string.Empty;
            }
        }

        /// <summary>
        /// Inner spaces are removed as well, as in LiabilityAdjustment.
        /// </summary>
        public string Amount
        {
            get
            {
                if (SearchData.Length > (int)Fields.AMOUNT)
                    return SearchData[(int)Fields.AMOUNT].Trim().Replace(" ", "");
                return string.Empty;
            }
        }

        public string AddressLine1
        {
            get
            {
                if (SearchData.Length > (int)Fields.ADDRESS_LINE1)
                    return SearchData[(int)Fields.ADDRESS_LINE1].Trim();
                return string.Empty;
            }
        }

        public string AddressLine2
        {
            get
            {
                if (SearchData.Length > (int)Fields.ADDRESS_LINE2)
                    return SearchData[(int)Fields.ADDRESS_LINE2].Trim();
                return string.Empty;
            }
        }

        public string AddressLine3
        {
            get
            {
                if (SearchData.Length > (int)Fields.ADDRESS_LINE3)
                    return SearchData[(int)Fields.ADDRESS_LINE3].Trim();
                return string.Empty;
            }
        }

        public string AddressLine4
        {
            get
            {
                if (SearchData.Length > (int)Fields.ADDRESS_LINE4)
                    return SearchData[(int)Fields.ADDRESS_LINE4].Trim();
                return string.Empty;
            }
        }

        public string AddressLine5
        {
            get
            {
                if (SearchData.Length > (int)Fields.ADDRESS_LINE5)
                    return SearchData[(int)Fields.ADDRESS_LINE5].Trim();
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// An invoice adds its due date (yyyyMMdd), whether it is paid ("0" is unpaid) and the customer
    /// that Receive Payment opens.
    /// </summary>
    public class Invoice : Transaction
    {
        private enum Fields
        {
            DUE_DATE = 9,
            IS_PAID,
            FINAL_CUSTOMER_ID
        }

        public Invoice(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        public string DueDate
        {
            get
            {
                if (SearchData.Length > (int)Fields.DUE_DATE)
                    return SearchData[(int)Fields.DUE_DATE].Trim();
                return string.Empty;
            }
        }

        public string IsPaid
        {
            get
            {
                if (SearchData.Length > (int)Fields.IS_PAID)
                    return SearchData[(int)Fields.IS_PAID].Trim();
                return string.Empty;
            }
        }

        public string FinalCustomerId
        {
            get
            {
                if (SearchData.Length > (int)Fields.FINAL_CUSTOMER_ID)
                    return SearchData[(int)Fields.FINAL_CUSTOMER_ID].Trim();
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// An estimate adds the customer that Create Invoice opens.
    /// </summary>
    public class Estimate : Transaction
    {
        private enum Fields
        {
            FINAL_CUSTOMER_ID = 9
        }

        public Estimate(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        public string FinalCustomerId
        {
            get
            {
                if (SearchData.Length > (int)Fields.FINAL_CUSTOMER_ID)
                    return SearchData[(int)Fields.FINAL_CUSTOMER_ID].Trim();
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// A bill adds its due date (yyyyMMdd), whether it is paid ("0" is unpaid) and the vendor that
    /// Pay Bill opens.
    /// </summary>
    public class Bill : Transaction
    {
        private enum Fields
        {
            DUE_DATE = 9,
            IS_PAID,
            VENDOR_ID
        }

        public Bill(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        public string DueDate
        {
            get
            {
                if (SearchData.Length > (int)Fields.DUE_DATE)
                    return SearchData[(int)Fields.DUE_DATE].Trim();
                return string.Empty;
            }
        }

        public string IsPaid
        {
            get
            {
                if (SearchData.Length > (int)Fields.IS_PAID)
                    return SearchData[(int)Fields.IS_PAID].Trim();
                return string.Empty;
            }
        }

        public string VendorId
        {
            get
            {
                if (SearchData.Length > (int)Fields.VENDOR_ID)
                    return SearchData[(int)Fields.VENDOR_ID].Trim();
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// A build adds the assembly item it builds.
    /// </summary>
    public class BuildAssembly : Transaction
    {
        private enum Fields
        {
            ITEM_NAME = 9
        }

        public BuildAssembly(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        public string ItemName
        {
            get
            {
                if (SearchData.Length > (int)Fields.ITEM_NAME)
                    return SearchData[(int)Fields.ITEM_NAME].Trim();
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// A transfer between sites adds the item it moves.
    /// </summary>
    public class InventoryTransfer : Transaction
    {
        private enum Fields
        {
            ITEM_NAME = 9
        }

        public InventoryTransfer(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }

        public string ItemName
        {
            get
            {
                if (SearchData.Length > (int)Fields.ITEM_NAME)
                    return SearchData[(int)Fields.ITEM_NAME].Trim();
                return string.Empty;
            }
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class Check : Transaction
    {
        public Check(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class Deposit : Transaction
    {
        public Deposit(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class SalesOrder : Transaction
    {
        public SalesOrder(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class SalesReceipt : Transaction
    {
        public SalesReceipt(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class PurchaseOrder : Transaction
    {
        public PurchaseOrder(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class Payment : Transaction
    {
        public Payment(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class BillCCard : Transaction
    {
        public BillCCard(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class BillCredit : Transaction
    {
        public BillCredit(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class BillPayment : Transaction
    {
        public BillPayment(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class SalesTaxPayment : Transaction
    {
        public SalesTaxPayment(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class ItemReceipts : Transaction
    {
        public ItemReceipts(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class CreditCardCharge : Transaction
    {
        public CreditCardCharge(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class CCardCredit : Transaction
    {
        public CCardCredit(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class CCardRefund : Transaction
    {
        public CCardRefund(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class CreditMemo : Transaction
    {
        public CreditMemo(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class JournalEntry : Transaction
    {
        public JournalEntry(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class InventoryAdjustment : Transaction
    {
        public InventoryAdjustment(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class StatementCharge : Transaction
    {
        public StatementCharge(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class Transfer : Transaction
    {
        public Transfer(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class PayCheck : Transaction
    {
        public PayCheck(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class PayrollLiabilityCheck : Transaction
    {
        public PayrollLiabilityCheck(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class SuperCheck : Transaction
    {
        public SuperCheck(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }

    /// <summary>
    /// A transaction kind with only the shared transaction fields.
    /// </summary>
    public class SuspensePayCheck : Transaction
    {
        public SuspensePayCheck(int id, EntityTypes type, DateTime transactionDate, string[] searchData)
            : base(id, type, transactionDate, searchData)
        {
        }
    }
}
